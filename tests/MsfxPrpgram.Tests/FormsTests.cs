/*
 * Tests helpers and small forms of the program. ToList maps numbers and text onto double, float
 * and char properties, Ini writes and reads values, Register.GetReg refuses, SelectForm captions
 * its grid and returns the chosen id, and FrmOption saves its choices. Forms are shown and pumped
 * with Application.DoEvents so their load code runs, then driven by finding controls by name and
 * clicking buttons. Tests that write the program's own ini go through WithIni, which puts the file
 * back as it was, or deletes it if there was none.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DataTransport.Code;
using SelectForms;
using WMS;
using WMS.Class;
using Xunit;

namespace MsfxPrpgram.Tests
{
    [Collection("standins")]
    public class FormsTests
    {
        /// <summary>
        /// The ini file the program reads, in an ini folder beside the test binary.
        /// </summary>
        private static readonly string IniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini");

        private static T Find<T>(Form f, string name) where T : Control
        {
            // Searches nested containers too; a name that is not found throws
            // IndexOutOfRangeException and fails the test.
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// 运行 action 期间改动程序旁的 ini，结束后还原
        /// </summary>
        private static void WithIni(Action<Ini> action)
        {
            // null records that no file existed, so the finally block deletes any file the action
            // made instead of writing text back.
            string old = File.Exists(IniPath) ? File.ReadAllText(IniPath) : null;
            try
            {
                action(new Ini(IniPath));
            }
            finally
            {
                if (old == null) File.Delete(IniPath); else File.WriteAllText(IniPath, old);
            }
        }

        /// <summary>
        /// None of these property types matches a column type below, so ToList must convert decimal
        /// to double and float, and string to char.
        /// </summary>
        public class Rated
        {
            public double Rate { get; set; }
            public float Share { get; set; }
            public char Grade { get; set; }
        }

        [Fact]
        public void ToList_FillsDoubleFloatAndCharProperties()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Rate", typeof(decimal));
            dt.Columns.Add("Share", typeof(decimal));
            dt.Columns.Add("Grade", typeof(string));
            dt.Rows.Add(1.5m, 0.25m, "A");
            // A row of DBNull values; its Grade is expected to keep the default '\0'.
            dt.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value);
            var list = dt.ToList<Rated>();
            Assert.Equal(1.5, list[0].Rate);
            Assert.Equal(0.25f, list[0].Share);
            Assert.Equal('A', list[0].Grade);
            Assert.Equal('\0', list[1].Grade);
        }

        [Fact]
        public void Ini_WritesAndReadsBack()
        {
            // A fresh temp folder whose ini subfolder does not exist yet. The writes below must
            // create the path for the reads to succeed, and the finally block removes everything.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                Ini ini = new Ini(Path.Combine(dir, "ini", "t.ini"));
                // A missing file reads as an empty string, not null.
                Assert.Equal("", ini.ReadValue("Cur", "Company"));
                ini.WriteValue("Cur", "Company", "测试医药有限公司");
                ini.WriteValue("Timer", "Hour", "2");
                // Writing the same key again replaces its value, and the Timer section written in
                // between stays intact.
                ini.WriteValue("Cur", "Company", "仁和大药房");
                Assert.Equal("仁和大药房", ini.ReadValue("Cur", "Company"));
                Assert.Equal("2", ini.ReadValue("Timer", "Hour"));
                // A key missing from an existing section also reads as "".
                Assert.Equal("", ini.ReadValue("Timer", "Minute"));
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GetReg_IsFalse_FromStandInAndWithBlankAddress()
        {
            WithIni(ini =>
            {
                // A loopback address and port; both this address and a blank Ip are expected to
                // give false.
                ini.WriteValue("Register", "Ip", "127.0.0.1");
                ini.WriteValue("Register", "Port", "18703");
                Assert.False(new Register().GetReg());
                ini.WriteValue("Register", "Ip", "");
                Assert.False(new Register().GetReg());
            });
        }

        [Fact]
        public void SelectForm_ShowsCaptions_HidesId_ReturnsChosenId()
        {
            // Reads the field captions from fldlist, which SelectForm is expected to use for its
            // column headers.
            SqlExec.link = LinkType.SQLServer;
            DataTable fld = new SqlExec().GetDbAccess().ExecuteDataTable("select fdname,chnname from fldlist");
            DataTable dt = new DataTable();
            // The data column is WMSID《0, yet the grid is expected to contain a column named WMSID
            // and to hide it.
            dt.Columns.Add("WMSID《0", typeof(int));
            dt.Columns.Add("dwbh");
            dt.Columns.Add("dwmch");
            dt.Columns.Add("msfxRefEntid");
            dt.Rows.Add(7, "DW001", "华北制药股份有限公司", "3000000000000002");
            dt.Rows.Add(9, "DW002", "仁和大药房", "");
            using (SelectForm f = new SelectForm(dt))
            {
                f.SetForm("选择单位");
                f.Show();
                // Pumps messages so that loading and binding finish before the grid is inspected.
                Application.DoEvents();
                DataGridView g = Find<DataGridView>(f, "dgvList");
                Assert.False(g.Columns["WMSID"].Visible);
                int captioned = 0;
                // Each fldlist field present in the grid, except WMSID, must carry its caption.
                // The captioned > 0 check keeps the loop from passing when nothing matched.
                foreach (DataRow r in fld.Rows)
                {
                    string name = r[0].ToString().Trim();
                    if (name == "WMSID" || !g.Columns.Contains(name)) continue;
                    Assert.Equal(r[1].ToString().Trim(), g.Columns[name].HeaderText);
                    captioned++;
                }
                Assert.True(captioned > 0);
                // Row 1 is DW002 with id 9, and OK should publish 9 through the static
                // SelectForm.WMSID.
                g.CurrentCell = g.Rows[1].Cells["dwbh"];
                Find<Button>(f, "btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal(9, SelectForm.WMSID);
            }
        }

        [Fact]
        public void FrmOption_SavesWhatGetOptionReads()
        {
            WithIni(ini =>
            {
                // Seeds the values that the form should load into its check boxes and combo box.
                ini.WriteValue("FangAn", "Msfx", "true");
                ini.WriteValue("FangAn", "Norrirex", "false");
                ini.WriteValue("SQLType", "SQL", "SQLServer");
                using (FrmOption f = new FrmOption())
                {
                    f.Show();
                    Application.DoEvents();
                    CheckBox msfx = Find<CheckBox>(f, "chkMsfx");
                    CheckBox norrirex = Find<CheckBox>(f, "chkNorrirex");
                    ComboBox sql = Find<ComboBox>(f, "cboSql");
                    Assert.True(msfx.Checked);
                    Assert.False(norrirex.Checked);
                    msfx.Checked = false;
                    norrirex.Checked = true;
                    // The combo box is expected to offer "Oracle" as an item.
                    sql.SelectedItem = "Oracle";
                    Find<Button>(f, "btnOk").PerformClick();
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                }
                // Read after the form is disposed, so the values come from what OK saved to the
                // file.
                Assert.False(bool.Parse(ini.ReadValue("FangAn", "Msfx")));
                Assert.True(bool.Parse(ini.ReadValue("FangAn", "Norrirex")));
                Assert.Equal("Oracle", ini.ReadValue("SQLType", "SQL"));
            });
        }
    }
}
