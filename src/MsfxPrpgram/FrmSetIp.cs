/*
 * Edits the Ip and Port keys of the Register section in ini/cb_habit.ini under the program folder,
 * the same file and keys that Register.GetReg reads.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WMS.Class;

namespace MsfxPrpgram
{
    /// <summary>
    /// 注册服务器地址设置
    /// </summary>
    public partial class FrmSetIp : Form
    {
        private readonly Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));

        public FrmSetIp()
        {
            InitializeComponent();
            txtIp.Text = ini.ReadValue("Register", "Ip");
            txtPort.Text = ini.ReadValue("Register", "Port");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Values are trimmed before saving. An empty box saves an empty value, and GetReg then
            // returns false.
            ini.WriteValue("Register", "Ip", txtIp.Text.Trim());
            ini.WriteValue("Register", "Port", txtPort.Text.Trim());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
