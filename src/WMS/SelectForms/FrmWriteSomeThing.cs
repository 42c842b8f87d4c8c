/*
 * Dialog with one text box. After OK, the caller reads Value.
 */
using System.Windows.Forms;

namespace SelectForms
{
    /// <summary>
    /// 输入一个值
    /// </summary>
    public partial class FrmWriteSomeThing : Form
    {
        public FrmWriteSomeThing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 输入的值
        /// </summary>
        public string Value
        {
            // Returns the text as typed, untrimmed, and it is still readable after Cancel.
            get { return txtValue.Text; }
        }
    }
}
