/*
 * Edits the enable flags and the database type kept in an ini file. It loads them into the
 * controls on construction and writes them back only on OK.
 */
using System;
using System.IO;
using System.Windows.Forms;
using WMS.Class;

namespace MsfxPrpgram
{
    /// <summary>
    /// 启用项及数据库类型设置
    /// </summary>
    public partial class FrmOption : Form
    {
        private readonly Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));

        public FrmOption()
        {
            InitializeComponent();
            // Only "true", ignoring case and surrounding spaces, checks the box.
            chkMsfx.Checked = ini.ReadValue("FangAn", "Msfx").Trim().ToLower() == "true";
            chkNorrirex.Checked = ini.ReadValue("FangAn", "Norrirex").Trim().ToLower() == "true";
            // Anything other than exactly "Oracle" falls back to SQLServer, so the combo always
            // has a selection to save.
            cboSql.SelectedItem = ini.ReadValue("SQLType", "SQL") == "Oracle" ? "Oracle" : "SQLServer";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ini.WriteValue("FangAn", "Msfx", chkMsfx.Checked ? "true" : "false");
            ini.WriteValue("FangAn", "Norrirex", chkNorrirex.Checked ? "true" : "false");
            ini.WriteValue("SQLType", "SQL", cboSql.SelectedItem.ToString());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
