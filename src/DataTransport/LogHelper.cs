/*
 * Appends an error entry with a timestamp, a title and the full exception text to a daily file,
 * and can also show the message to the user.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DataTransport
{
    /// <summary>
    /// 错误日志：写入程序目录下 Log\yyyyMMdderror.txt
    /// </summary>
    public class LogHelper
    {
        private static readonly object locker = new object();

        public static void WriteErrorMsg(string title, Exception ex, bool show = false)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            // The lock serializes writers in this process, so concurrent entries do not interleave
            // or collide on the file.
            lock (locker)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + "error.txt"),
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}\t{title}{Environment.NewLine}{ex}{Environment.NewLine}");
            }
            if (show)
            {
                MessageBox.Show(title + "：" + ex.Message);
            }
        }
    }
}
