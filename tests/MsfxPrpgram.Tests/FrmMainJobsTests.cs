/*
 * Drives the main window end to end by calling its private event handlers through reflection and
 * reading its private fields by name. One FrmMain is shared by all tests; after its licence check,
 * isRegisiter is set so the handlers pass their gate. Run invokes a handler while a WinForms timer
 * answers each new form: message boxes are recorded and closed, and other dialogs get the next
 * queued answer (Ok, Type, Pick). Background jobs are awaited with WaitFor. Several tests restore
 * what they switch (company name, RefEntId, isRegisiter, a table name) in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataTransport;
using DataTransport.Code;
using Microsoft.Win32;
using WMS.Class;
using Xunit;

namespace MsfxPrpgram.Tests
{
    /// <summary>
    /// Every job of the main window, through FrmMain's own handlers on the stand-ins' sample data. FrmMain is
    /// shown once and never closed (closing it ends the process); dialogs are answered from a WinForms timer.
    /// </summary>
    [Collection("standins")]
    public class FrmMainJobsTests
    {
        /// <summary>
        /// Reaches public and private instance members alike, because handlers and controls of
        /// FrmMain and its dialogs are looked up by name.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Static because xUnit builds a new test object per test, while only one FrmMain is shown.
        /// </summary>
        private static FrmMain main;
        /// <summary>
        /// The same ini file FrmMain reads; the tests use it to check what the handlers saved.
        /// </summary>
        private static readonly Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));

        public FrmMainJobsTests()
        {
            if (main == null)
            {
                // Created on first use and never closed by the tests.
                main = new FrmMain();
                main.Show();
                BeginBehindLicenceCheck();
            }
        }

        /// <summary>Waits for FrmMain's own licence check to end (the stand-in refuses), then begins behind it.</summary>
        private static void BeginBehindLicenceCheck()
        {
            // toolStrip1 becoming enabled is taken as the end of the check.
            WaitFor(() => Field<ToolStrip>(main, "toolStrip1").Enabled, "licence check");
            // The check is expected to refuse. Setting isRegisiter only after the check ends keeps
            // the check from overwriting it.
            Assert.False(Field<bool>(main, "isRegisiter"));
            main.GetType().GetField("isRegisiter", Any).SetValue(main, true);
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field fails with
        /// NullReferenceException.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        private static void WaitFor(Func<bool> done, string what)
        {
            // Polls for up to 60 seconds and pumps messages meanwhile, so FrmMain's events, timers
            // and invokes run on this thread. The final assert fails with the name of the step
            // being awaited.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done(), "timed out waiting for " + what);
        }

        /// <summary>Runs a FrmMain handler, answering its dialogs in turn; returns what its message boxes said.</summary>
        private static List<string> Run(string handler, params Action<Form>[] answers)
        {
            var said = new List<string>();
            // Answers are used in the order in which dialogs appear.
            var queue = new Queue<Action<Form>>(answers);
            // A dialog can stay open across several ticks; seen ensures each form is handled only
            // once.
            var seen = new HashSet<Form>();
            // A WinForms timer ticks on the UI thread, including inside the modal loops of
            // ShowDialog and MessageBox.Show. Dialogs can therefore be answered while Invoke below
            // is still blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Copied first, because closing a form changes Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == main || !f.Visible || !seen.Add(f)) continue;
                    // Mono's message box form; its text is read from the private msgbox_text
                    // field.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        said.Add(Field<string>(f, "msgbox_text"));
                        f.Close();
                    }
                    else if (queue.Count > 0) queue.Dequeue()(f);
                    else
                    {
                        // A dialog with no queued answer is cancelled so the handler can go on,
                        // and the note makes assertions on the returned list fail.
                        said.Add("unexpected " + f.GetType().Name);
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            timer.Start();
            try
            {
                // Handlers take (sender, EventArgs), and a null sender is passed. An exception
                // thrown by the handler arrives wrapped in TargetInvocationException.
                typeof(FrmMain).GetMethod(handler, Any).Invoke(main, new object[] { null, EventArgs.Empty });
            }
            finally
            {
                // Stopped so the timer does not answer forms that later tests open.
                timer.Stop();
            }
            return said;
        }

        private static Action<Form> Ok => f => Field<Button>(f, "btnOk").PerformClick();

        private static Action<Form> Type(string text) => f =>
        {
            // Sets the dialog's input box before OK, so the dialog hands this text to the handler.
            Field<TextBox>(f, "txtValue").Text = text;
            Ok(f);
        };

        /// <summary>Makes the first grid row holding the value current, then OK; FrmSelectMsfx queries first.</summary>
        private static Action<Form> Pick(string value) => f =>
        {
            (f.GetType().GetField("btnQuery", Any)?.GetValue(f) as Button)?.PerformClick();
            DataGridView grid = Field<DataGridView>(f, "dgvList");
            // Equals compares objects, so the value must exactly match a cell value, such as a
            // unit name stored as a string.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>()
                .First(r => r.Cells.Cast<DataGridViewCell>().Any(c => Equals(c.Value, value)));
            // DataGridView refuses to make a hidden cell current, so the first visible cell of the
            // row is used.
            grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            Ok(f);
        };

        /// <summary>
        /// Matches text anywhere inside any line of the running-info list box.
        /// </summary>
        private static bool Logged(string text) =>
            Field<ListBox>(main, "lstRunningInfo").Items.Cast<string>().Any(l => l.Contains(text));

        private static DataTable Query(string sql, params KeyValueModel[] p) => new SqlExec().GetDbAccess().ExecuteDataTable(sql, p);

        private static string[] Column(DataTable dt, string name) => dt.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();

        /// <summary>
        /// Sorted so that the assertions can list codes in a fixed order.
        /// </summary>
        private static string[] Codes(string djbh) => Column(Query("SELECT dzjgm FROM wms_dzjg_rk WHERE djbh = @djbh ORDER BY dzjgm",
            new KeyValueModel("@djbh", djbh)), "dzjgm");

        private static string UnitRefEntId(string dwbh) => Query("SELECT msfxRefEntid FROM wms_dw WHERE dwbh = @dwbh",
            new KeyValueModel("@dwbh", dwbh)).Rows[0]["msfxRefEntid"].ToString();

        private static void Execute(string sql, params KeyValueModel[] p) => new SqlExec().GetDbAccess().ExecuteNonQuery(sql, p);

        /// <summary>
        /// Clears both codes of DW002 and DW003, so the lookups have to fill them in again.
        /// </summary>
        private static void ClearUnitCodes() => Execute(
            "UPDATE wms_dw SET msfxEntid = NULL, msfxRefEntid = NULL WHERE dwbh IN (@a, @b)",
            new KeyValueModel("@a", "DW002"), new KeyValueModel("@b", "DW003"));

        [Fact]
        public void MenusAnswerRegisterFirstWhileTheLicenceCheckRefuses()
        {
            // Simulates a refused licence; the finally block restores true so later tests are not
            // gated.
            main.GetType().GetField("isRegisiter", Any).SetValue(main, false);
            try
            {
                Assert.Equal(new[] { "请先注册！" }, Run("tsbStart_Click"));
                Assert.Equal(new[] { "请先注册！" }, Run("TsmGetJgm_Click"));
                // A refused start leaves the start button enabled.
                Assert.True(Field<ToolStripButton>(main, "tsbStart").Enabled);
            }
            finally
            {
                main.GetType().GetField("isRegisiter", Any).SetValue(main, true);
            }
        }

        /// <summary>Sets or removes FrmMain's window state property as a window manager would (Xvfb has none).</summary>
        private static void WindowManager(string change) =>
            System.Diagnostics.Process.Start("xprop", "-name " + main.Text + " " + change).WaitForExit();

        /// <summary>
        /// Sets _NET_WM_STATE as a 32-bit atom list holding _NET_WM_STATE_HIDDEN, the EWMH mark of
        /// a minimised window. xprop must be on PATH, and -name finds the window by its title,
        /// main.Text.
        /// </summary>
        private const string Minimised = "-f _NET_WM_STATE 32a -set _NET_WM_STATE _NET_WM_STATE_HIDDEN";

        [Fact]
        public void TrayIconHidesTheMinimisedWindowAndBringsItBack()
        {
            NotifyIcon tray = Field<NotifyIcon>(main, "notifyIcon1");
            Assert.NotNull(tray.Icon);
            Assert.Equal(new[] { "退出", "设置开机启动" }, tray.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            try
            {
                WindowManager(Minimised);
                // FrmMain_Resize is expected to respond to minimising by leaving the taskbar.
                WaitFor(() => !main.ShowInTaskbar, "FrmMain_Resize on the minimised window");
                // Leaving the taskbar gives the window a new handle, which the window manager keeps minimised.
                WindowManager(Minimised);
                WaitFor(() => main.WindowState == FormWindowState.Minimized, "the minimised state");
                // Double-clicking the tray icon should restore the Normal state and the taskbar
                // entry.
                Run("notifyIcon1_DoubleClick");
                Assert.Equal(FormWindowState.Normal, main.WindowState);
                Assert.True(main.ShowInTaskbar);
                // Under Mono the window loads again on its new handle, and so checks the licence again.
                BeginBehindLicenceCheck();
            }
            finally
            {
                // Removes the property so that later tests see a plain window.
                WindowManager("-remove _NET_WM_STATE");
            }
        }

        [Fact]
        public void AutomaticRoundUploadsBillsAndDownloadsInboundCodes()
        {
            // A bill line with no type, and an inbound bill whose shipped bill is not on the platform yet.
            Execute("INSERT INTO wms_msfx_dj (BillCode, djbs, BillType, BillTime, FromUserId, ToUserId, DrugId, dwbh) " +
                "VALUES (N'DB20261210001', N'DB', N'', '2026-12-10 16:00:00', N'3000000000000001', N'3000000000000002', N'D0001', N'DW001')");
            Execute("INSERT INTO wms_rk_xz (djbh, dwbh, shtxdh) VALUES (N'RK20261201010', N'DW001', N'CK20261209001')");
            // tsbStart_Click returns without any message; the work runs in the background and is
            // awaited below.
            Assert.Empty(Run("tsbStart_Click"));
            try
            {
                // RK20261201009 is a sample inbound bill whose three codes the platform holds.
                WaitFor(() => Codes("RK20261201009").Length == 3, "the download of RK20261201009");
                // isOver returning to 1 is taken as the round having finished after it logged the
                // failed bill.
                WaitFor(() => Logged("订单RK20261201010出错") && Field<int>(main, "isOver") == 1, "the failed download");
                WaitFor(() => Query("LJT_NORRIREX_Auto", new KeyValueModel("@type", "读取哈药出库")).Rows.Count == 0,
                    "the manufacturer write-back");
            }
            finally
            {
                // Stopped in finally so the background rounds do not run on into later tests.
                Run("tsbStop_Click");
            }
            // Both sample bill lines were accepted by the platform and written back, the sales bill after its
            // receiver's refentid was looked up by name. The failed bill and download stay for the next round.
            Assert.Equal(new[] { "DB20261210001" }, Column(Query("LJT_MSFX_Auto", new KeyValueModel("@type", "读取单据")), "BillCode"));
            // Every manufacturer inbound bill was written back as well.
            Assert.Empty(Query("LJT_NORRIREX_Auto", new KeyValueModel("@type", "读取哈药入库")).Rows);
            Assert.Equal(new[] { "RK20261201010" }, Column(Query("LJT_MSFX_Auto", new KeyValueModel("@type", "读取未下载")), "djbh"));
            Assert.Equal(new[] { "81000000000000000001", "81000000000000000002", "81000000000000000003" }, Codes("RK20261201009"));
            // After stopping, Start is enabled again.
            Assert.True(Field<ToolStripButton>(main, "tsbStart").Enabled);
        }

        [Fact]
        public void ManualDownloadStoresTheShippedBillsCodesUnderTheEnteredBill()
        {
            // Dialogs are answered in order: the unit picker, the inbound bill number, then the
            // shipped bill number. The codes land under the inbound number.
            Assert.Empty(Run("TsmGetJgm_Click", Pick("华北制药股份有限公司"), Type("RKSD0001"), Type("CK20261205002")));
            Assert.Equal(new[] { "81000000000000000004" }, Codes("RKSD0001"));

            // An unknown shipped bill gives one message naming it and stores nothing.
            List<string> said = Run("TsmGetJgm_Click", Pick("华北制药股份有限公司"), Type("RKSD0002"), Type("CK-NONE"));
            Assert.Single(said);
            Assert.Contains("CK-NONE", said[0]);
            Assert.Empty(Codes("RKSD0002"));
        }

        [Fact]
        public void DateDownloadStoresEveryBillAddressedToThisCompany()
        {
            // Sets both date pickers, then clicks OK.
            Action<Form> Dates(DateTime start, DateTime end) => f =>
            {
                Field<DateTimePicker>(f, "dtpStart").Value = start;
                Field<DateTimePicker>(f, "dtpEnd").Value = end;
                Ok(f);
            };
            // Bills in the range are stored under their own shipped bill numbers.
            Assert.Empty(Run("TsmGetAllJgm_Click", Dates(new DateTime(2026, 12, 1), new DateTime(2026, 12, 5))));
            Assert.Equal(new[] { "81000000000000000001", "81000000000000000002", "81000000000000000003" }, Codes("CK20261201001"));
            Assert.Equal(new[] { "81000000000000000004" }, Codes("CK20261205002"));

            // More bills than the 200 of one page: the supplier ships 201 bills on one day.
            string own = Method.RefEntId;
            // Method.RefEntId is static, so swapping it makes the uploads come from the supplier;
            // the finally block restores the company's own id.
            Method.RefEntId = "3000000000000002";
            try
            {
                for (int n = 0; n < 201; n++)
                {
                    var bill = new UploadModel { BillCode = "CKP" + n, BillTime = new DateTime(2026, 11, 20), BillType = "销售出库", PhysicType = 1,
                        FromUserId = Method.RefEntId, ToUserId = own, DrugId = "D0001", TraceCodes = new List<string> { "81000000000000000004" } };
                    // msg becomes the failure text if an upload is refused.
                    Assert.True(new Method().UploadRuk(bill, out string msg), msg);
                }
            }
            finally
            {
                Method.RefEntId = own;
            }
            Assert.Empty(Run("TsmGetAllJgm_Click", Dates(new DateTime(2026, 11, 20), new DateTime(2026, 11, 20))));
            // Each bill carries one code, so 201 rows means every bill, the 201st included, was
            // fetched and stored.
            Assert.Equal(201, Convert.ToInt32(Query("SELECT COUNT(*) FROM wms_dzjg_rk WHERE djbh LIKE 'CKP%'").Rows[0][0]));
        }

        [Fact]
        public void CurrentCompanyCodesComeFromItsNameAndTheNameCanChange()
        {
            // Looks up the codes by the company name in the ini.
            Assert.Equal(new[] { "操作成功" }, Run("TsmGetCurEntId_Click"));
            // The refentid is saved to the ini, and the entid is held in Method.EntId.
            Assert.Equal("3000000000000001", ini.ReadValue("setting", "refentid"));
            Assert.Equal("1000000000000001", Method.EntId);

            string company = ini.ReadValue("Cur", "Company");
            try
            {
                // Renaming gives no message and saves the new name; a lookup by the unknown name
                // then ends in some other message.
                Assert.Empty(Run("TsmUpdateCur_Click", Type("无此企业")));
                Assert.Equal("无此企业", ini.ReadValue("Cur", "Company"));
                Assert.False(Run("TsmGetCurEntId_Click").Single() == "操作成功");
            }
            finally
            {
                // Restores the original company name.
                Run("TsmUpdateCur_Click", Type(company));
            }
        }

        [Fact]
        public void PartnerCodesAreFoundOneByOneOrForAllUnits()
        {
            ClearUnitCodes();
            // Both dialogs are answered by picking the row that holds 康复诊所, which is unit DW003.
            Assert.Equal(new[] { "更新成功" }, Run("TsmGetSomeoneEntId_Click", Pick("康复诊所"), Pick("康复诊所")));
            Assert.Equal("3000000000000004", UnitRefEntId("DW003"));

            ClearUnitCodes();
            Assert.Empty(Run("TsmGetBusinessEntid_Click"));
            // The run goes on in the background, so the test waits for the log line counting 3
            // successes and 0 failures.
            WaitFor(() => Logged("执行完毕，共成功3次，失败0次"), "the partner code run");
            Assert.Equal("3000000000000003", UnitRefEntId("DW002"));
            Assert.Equal("3000000000000004", UnitRefEntId("DW003"));

            // An unreadable unit list ends the run, which still gives the gate back.
            Execute("ALTER TABLE wms_dw RENAME TO wms_dw_off");
            try
            {
                // Waits until queued log lines have reached the list, so that older lines cannot
                // arrive after it is cleared.
                WaitFor(() => WriteLogClass.Queue.IsEmpty, "the log");
                Field<ListBox>(main, "lstRunningInfo").Items.Clear();
                Assert.Empty(Run("TsmGetBusinessEntid_Click"));
                // With wms_dw renamed, the run is expected to log 正在获取信息！ and still set isOver
                // back to 1.
                WaitFor(() => Logged("正在获取信息！") && Field<int>(main, "isOver") == 1, "the gate after the failed run");
            }
            finally
            {
                Execute("ALTER TABLE wms_dw_off RENAME TO wms_dw");
            }
        }

        [Fact]
        public void ManufacturerCodesFillTheIniAndTheCompanyTableAndTheLog()
        {
            Run("tsmGetHaSelf_Click");
            // tsmGetHaSelf_Click is expected to store the company's own manufacturer code as
            // corpCode in the ini.
            Assert.Equal("HY0001", ini.ReadValue("PriveLor", "corpCode"));

            Assert.Empty(Run("tsmGetHaCompany_Click"));
            // The sync logs a success line per page and fills T_NORRIREX_Company with the sample
            // companies 101 to 103.
            WaitFor(() => Logged("第1同步往来单位成功"), "the company sync");
            Assert.Equal(new[] { "101", "102", "103" }, Query("SELECT corpId FROM T_NORRIREX_Company WHERE corpId IN ('101', '102', '103') ORDER BY corpId")
                .Rows.Cast<DataRow>().Select(r => r["corpId"].ToString()));
            // The day's log file: yyyyMMdd followed by log.txt, in the Log folder beside the
            // binary.
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyyMMdd") + "log.txt");
            Assert.Contains("第1同步往来单位成功", File.ReadAllText(log));
        }

        [Fact]
        public void SettingsAreSavedAndANonNumberIsRefused()
        {
            Assert.Empty(Run("TsbDownLoadTime_Click", Type("5")));
            Assert.Equal("5", ini.ReadValue("Timer", "Minute"));
            // The ini keeps minutes, while downTimeNum holds seconds: 5 × 60 = 300.
            Assert.Equal(300, Field<int>(main, "downTimeNum"));
            // Puts the download interval back to 1 minute.
            Run("TsbDownLoadTime_Click", Type("1"));

            // "两小时" is not an integer, so it is refused and the hour stays at 1.
            Assert.Equal(new[] { "请输入整数" }, Run("TsbUpdateTime_Click", Type("两小时")));
            Assert.Equal("1", ini.ReadValue("Timer", "Hour"));

            try
            {
                Assert.Empty(Run("tsmStartOption_Click", f =>
                {
                    Field<CheckBox>(f, "chkNorrirex").Checked = false;
                    Ok(f);
                }));
                // Unchecking the box clears isNorrirex. The finally block writes true back and
                // calls GetOption to reload the flags from the ini.
                Assert.False(Field<bool>(main, "isNorrirex"));
            }
            finally
            {
                ini.WriteValue("FangAn", "Norrirex", "true");
                typeof(FrmMain).GetMethod("GetOption", Any).Invoke(main, null);
            }

            // Confirming the register dialog starts the licence check again, so the test waits
            // behind it once more.
            Assert.Empty(Run("tsmRegister_Click", Ok));
            BeginBehindLicenceCheck();

            // The startup setting writes a Run value under HKLM holding the executable path, and
            // the test deletes that value afterwards.
            Assert.Equal(new[] { "设置成功！" }, Run("tsmStartSetUp_Click"));
            using (RegistryKey run = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
            {
                Assert.Equal(Application.ExecutablePath, run.GetValue("云桥信息对接系统"));
                run.DeleteValue("云桥信息对接系统");
            }
        }
    }
}
