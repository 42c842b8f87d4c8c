/*
 * Shows a modal warning box with the given message and a single OK button.
 */
using System.Windows.Forms;

namespace MessageBoxShowSpace
{
    /// <summary>
    /// 提示框
    /// </summary>
    public class MessageBoxShow
    {
        /// <summary>
        /// 警告提示
        /// </summary>
        public static void ShowWarn(string msg)
        {
            MessageBox.Show(msg, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
