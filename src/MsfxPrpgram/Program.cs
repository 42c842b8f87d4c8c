/*
 * Turns SYS status codes into display text and starts the Windows Forms application with FrmMain
 * as its main form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MsfxPrpgram
{
    /// <summary>
    /// 转换status状态码
    /// </summary>
    public class PriveLorStatus
    {
        /// <summary>
        /// Codes not in the table go to the catch and return "未知的状态标识"; known texts keep their
        /// leading spaces, e.g. SYS000003 gives " 没有权限".
        /// </summary>
        public static string GetStatus(string code)
        {
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("SYS000001", " 成功");
                dic.Add("SYS000002", " 用户名密码不正确");
                dic.Add("SYS000003", " 没有权限");
                dic.Add("SYS000004", " TOKEN值不正确，需重新获取TOKEN");
                dic.Add("SYS000005", "   程序异常");
                return dic[code];
            }
            catch
            {
                return "未知的状态标识";
            }
        }
    }

    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both settings must be applied before the first form is created, so they come before
            // Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}
