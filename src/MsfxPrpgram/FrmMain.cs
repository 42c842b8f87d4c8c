/*
 * Main window of a tray program that moves bills and their trace codes between the local database
 * and two remote services. timer1 ticks every second and counts down intervalH and intervalM; when
 * one reaches zero, an upload or download job starts on a thread-pool thread. Bill lists come from
 * the stored procedures in procMsfx and procNorrirex, go out through Method or HaMethod, and are
 * written back per bill when they succeed. All the timed and batch jobs use the isOver gate, so
 * normally only one of them runs at a time. Log lines go into WriteLogClass.Queue, and tiLog moves
 * them into the list box and a daily text file. Settings come from the ini file on Load, and most
 * menu actions need a successful registration check first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataTransport;
using DataTransport.Code;
using Microsoft.Win32;
using MsfxPrpgram.BeldaRix;
using Top.Api.Response;
using WMS.Class;
using SelectForms;
using MessageBoxShowSpace;

namespace MsfxPrpgram
{
    public partial class FrmMain : Form
    {

        /// <summary>
        /// Gate shared by the background jobs that call Interlocked.Exchange on it: 1 means idle
        /// and 0 means a job holds it. A job swaps in 0 and goes on only if the old value was 1,
        /// then stores 1 again when it ends. CheckState only reads it. The job in
        /// tsmGetHaCompany_Click never touches it and can run alongside a gated job.
        /// </summary>
        private int isOver = 1;
        /// <summary>
        /// 当前公司全称
        /// </summary>
        private string currentCom = "";
        /// <summary>
        /// 上传间隔 秒为单位 由配置文件中的小时数换算
        /// </summary>
        private int updateTimeNum = 3600;
        /// <summary>
        /// 下载间隔 秒为单位 由配置文件中的分钟数换算
        /// </summary>
        private int downTimeNum = 60;
        /// <summary>
        /// 暂存对象 小时
        /// </summary>
        private int intervalH = 0;
        /// <summary>
        /// 暂存对象 分钟
        /// </summary>
        private int intervalM = 10;
        /// <summary>
        /// 配置文件读写类
        /// </summary>
        Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));

        /// <summary>
        /// 码上放心方法
        /// </summary>
        Method server = new Method();
        /// <summary>
        /// 日志输出访问
        /// </summary>
        public void AddRunningInfo(string message)
        {
            // Worker threads call this too. Invoke runs the same method on the UI thread and waits
            // for it to finish, so the list box is only touched by the thread that owns it.
            if (this.lstRunningInfo.InvokeRequired)
            {
                this.Invoke(new Action<string>(AddRunningInfo), message);
            }
            else
            {
                // Each entry gets a local-time stamp and a tab in front of it before it is shown.
                // The file written by TiLog_Tick gets the text without the stamp.
                message = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+"\t" + message;
                // BeginUpdate and EndUpdate keep the list from redrawing between the add and the
                // trim.
                lstRunningInfo.BeginUpdate();
                lstRunningInfo.Items.Add(message);
                // Caps the list at 100 entries. Adding the 101st removes the oldest, so after this
                // block the count is never above 100.
                if (lstRunningInfo.Items.Count > 100)
                {
                    lstRunningInfo.Items.RemoveAt(0);
                    }

                lstRunningInfo.EndUpdate();
                // Selecting the last item scrolls the list, so the newest entry stays in view.
                lstRunningInfo.SelectedIndex = lstRunningInfo.Items.Count - 1;
            }
        }

        /// <summary>
        /// 码上放心任务存储过程
        /// </summary>
        private readonly string procMsfx = "LJT_MSFX_Auto";
        /// <summary>
        /// 哈药任务存储过程
        /// </summary>
        private readonly string procNorrirex = "LJT_NORRIREX_Auto";
        /// <summary>
        /// 码上放心开启标识
        /// </summary>
        private bool isMsfx = false;
        /// <summary>
        /// 哈药开启标识
        /// </summary>
        private bool isNorrirex = false;
        /// <summary>
        /// 执行类
        /// </summary>
        private readonly SqlExec sqlHelper = new SqlExec();
        /// <summary>
        /// 验证类
        /// </summary>
        private readonly Register register = new Register();
        /// <summary>
        /// 程序是否已经注册
        /// </summary>
        private bool isRegisiter = false;
        /// <summary>
        /// 检查系统状态
        /// </summary>
        /// <param name="isHy">区分自动和手动</param>
        /// <returns></returns>
        private bool CheckState(bool isHy = true)
        {
            // tsbStart is disabled exactly while automatic mode is on (see tsbStart_Click and
            // GetReg). Its Enabled state is used here as the flag that the timer rounds may start.
            if (tsbStart.Enabled == false)
            {
                MessageBox.Show("请先停止自动任务");
                return false;
            }
            // Only reads the gate and does not take it. A job that a caller starts after this
            // check still has to win its own Interlocked.Exchange and quietly returns if a timed
            // round got there first.
            if (isOver == 0)
            {
                MessageBox.Show("请等待当前任务完成");
                return false;
            }
            // Every caller in this form uses the default, so this check always runs. Both static
            // codes, from GetSetting or TsmGetCurEntId_Click, must be non-blank.
            if (isHy)
            {
                if (string.IsNullOrWhiteSpace(Method.RefEntId) || string.IsNullOrWhiteSpace(Method.EntId))
                {
                    MessageBox.Show("当前企业编码为空！");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// SQL 文本中的字符串值转义
        /// </summary>
        private static string SqlValue(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal: it's
            // becomes it''s. Null becomes an empty string. No other characters are changed.
            return value == null ? "" : value.Replace("'", "''");
        }

        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 任务执行。
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // timer1 ticks every 1000 ms, so intervalH counts seconds until the next upload round.
            // It starts at 0, so the first tick after the timer starts begins a round. After that
            // it is reloaded to updateTimeNum, for example 3600 for one hour, and the next round
            // starts that many ticks later.
            if (intervalH <= 0)
            {
                // Reloaded before the job tries the gate. A round that is dropped because the gate
                // is held still waits a full interval before the next try.
                intervalH = this.updateTimeNum;
                // The whole round runs on a thread-pool thread through BeginInvoke below. The UI
                // thread keeps ticking and keeps draining the log queue while bills are uploaded.
                Action t = new Action(() =>
                {
                    // If another job holds the gate, this round is dropped and not queued.
                    if (Interlocked.Exchange(ref isOver, 0) == 0)
                    {
                        return;
                    }

                    try
                    {
                        if (isMsfx)
                        {
                            // Blank codes skip only this first part. The HaMethod part below still
                            // runs in the same round.
                            if (string.IsNullOrWhiteSpace(Method.RefEntId) ||
                                string.IsNullOrWhiteSpace(Method.EntId))
                            {
                                MessageBox.Show("当前企业编码为空！");
                            }
                            else
                            {
                                // One data-access object serves this whole part: the bill list
                                // read, the code read for each bill and the write-backs.
                                IDbAccess da = sqlHelper.GetDbAccess();
                                //获取上传任务
                                WriteLogClass.Queue.Enqueue("读取码上放心任务信息");

                                // Each row is one bill line, keyed by BillCode, djbs and DrugId.
                                // The same three keys go back to procMsfx for the code read and
                                // for the write-back.
                                DataTable dt = da.ExecuteDataTable(procMsfx, new KeyValueModel("@type", "读取单据"));
                                WriteLogClass.Queue.Enqueue($"共读取到{dt.Rows.Count}条单据信息");
                                // total numbers only the rows that reach the upload or throw
                                // inside it. Rows skipped by continue below are not counted and
                                // have no log line with a number.
                                int total = 1;
                                string msg;
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // Catch for each row: a bad row is logged and the loop goes
                                    // on, so one failing bill does not stop the rest of this part.
                                    try
                                    {
                                        //信息不全的，重新获取
                                        if (string.IsNullOrWhiteSpace(dr["FromUserId"].ToString()) ||
                                            string.IsNullOrWhiteSpace(dr["ToUserId"].ToString()))
                                        {
                                            WriteLogClass.Queue.Enqueue("订单" + dr["BillCode"].ToString() + "信息不全，正在请求单位编号");

                                            // Codes of the counterpart unit are looked up by its
                                            // name dwmch. dwbh is the local key under which
                                            // UpdateMchk stores them.
                                            string entId = "";
                                            string refEntId = "";
                                            string dwmch = dr["dwmch"].ToString();
                                            string dwbh = dr["dwbh"].ToString();
                                            // Without both the name and the local key, neither the
                                            // lookup nor the save can be done, so the bill is
                                            // skipped this round with no upload and no write-back.
                                            if (string.IsNullOrWhiteSpace(dwmch) || string.IsNullOrWhiteSpace(dwbh))
                                            {
                                                WriteLogClass.Queue.Enqueue("订单" + dr["BillCode"].ToString() + "未获取到单位名称信息");
                                                continue;
                                            }

                                            // The second returned code (refEntId) is
                                            // written into the bill below. Both codes are saved for
                                            // the unit by UpdateMchk.
                                            bool isSuc = server.GetWlEntId(dwmch, ref entId, ref refEntId, out msg);
                                            if (!isSuc)
                                            {
                                                WriteLogClass.Queue.Enqueue("订单" + dr["BillCode"].ToString() + "获取单位名称信息失败");
                                                continue;
                                            }
                                            //更新上传单位编码
                                            UpdateMchk(dwbh, entId, refEntId);

                                            // Only the DataRow in memory changes here, and it
                                            // fills the model below. When BillType contains the
                                            // checked text, ToUserId gets refEntId; any other type
                                            // fills FromUserId. This depends only on BillType, not
                                            // on which of the two columns was blank.
                                            if (dr["BillType"].ToString().Contains("出库"))

                                                dr["ToUserId"] = refEntId;
                                            else dr["FromUserId"] = refEntId;

                                        }

                                        //1.读取单据信息
                                        DataTable erweima = da.ExecuteDataTable(procMsfx,
                                            new KeyValueModel("@type", "读取监管码"),
                                            new KeyValueModel("@djbh", dr["BillCode"].ToString()),
                                            new KeyValueModel("@djbs", dr["djbs"].ToString()),
                                            new KeyValueModel("@spid", dr["DrugId"].ToString()));
                                        // The trace codes for this bill, bill type and drug are
                                        // attached as the dzjgm column. BillTime and PhysicType are
                                        // parsed here and throw on bad values. The bill is then
                                        // logged as failed and the round goes on with the next one.
                                        UploadModel model = new UploadModel()
                                        {
                                            BillCode = dr["BillCode"].ToString(),
                                            BillTime = DateTime.Parse(dr["BillTime"].ToString()),
                                            BillType = dr["BillType"].ToString(),
                                            OperIcName = dr["OperIcName"].ToString(),
                                            PhysicType = Convert.ToInt32(dr["PhysicType"]),
                                            ToUserId = dr["ToUserId"].ToString(),
                                            FromUserId = dr["FromUserId"].ToString(),
                                            SuperviserCode = dr["SuperviserCode"].ToString(),
                                            SuperviserName = dr["SuperviserName"].ToString(),
                                            CancelReasonCode = dr["CancelReasonCode"].ToString(),
                                            CancelReasonDes = dr["CancelReasonDes"].ToString(),
                                            DrugId = dr["DrugId"].ToString(),
                                            ExecuterCode = dr["ExecuterCode"].ToString(),
                                            ExecuterName = dr["ExecuterName"].ToString(),
                                            ReturnReasonCode = dr["ReturnReasonCode"].ToString(),
                                            ReturnReasonDes = dr["ReturnReasonDes"].ToString(),
                                            WarehouseId = dr["WarehouseId"].ToString(),
                                            TraceCodes =
                                                erweima.Rows.Cast<DataRow>().Select(d => d.Field<string>("dzjgm")).ToList()
                                        };
                                        // UploadRuk is used for every bill type that procMsfx
                                        // returns. On false, msg holds the reason that goes into
                                        // the log line.
                                        bool isUploadSuccess = server.UploadRuk(model, out msg);
                                        if (isUploadSuccess)
                                        {
                                            // The write-back runs only after a successful upload,
                                            // with the same three keys used for the code read. A
                                            // failed bill gets no write-back.
                                            da.ExecuteNonQuery(procMsfx,
                                                new KeyValueModel("@type", "上传回写"),
                                                 new KeyValueModel("@djbh", dr["BillCode"].ToString()),
                                                 new KeyValueModel("@djbs", dr["djbs"].ToString()),
                                                 new KeyValueModel("@spid", dr["DrugId"].ToString()));
                                            WriteLogClass.Queue.Enqueue($"{total++}  单据{dr["BillCode"].ToString()}-类型{dr["djbs"].ToString()}上传成功");
                                        }
                                        else
                                        {
                                            WriteLogClass.Queue.Enqueue($"{total++}  单据{dr["BillCode"].ToString()}-类型{dr["djbs"].ToString()}上传失败{msg}");
                                        }
                                    }
                                    catch (Exception exception)
                                    {
                                        WriteLogClass.Queue.Enqueue($"{total++}  单据{dr["BillCode"].ToString()}-类型{dr["djbs"].ToString()}上传失败{exception.Message}");
                                    }
                                }
                            }
                        }

                        // Runs in the same gated round whether or not the first part ran. It reads
                        // inbound bills and then outbound bills from procNorrirex.
                        if (isNorrirex)
                        {
                            // A new HaMethod object is made each round. Its login data comes from
                            // the static fields filled by GetSetting.
                            HaMethod haClass = new HaMethod();
                            // Unlike the first part, neither loop here has a catch for each row.
                            // An exception on any row leaves both loops, goes to the outer catch,
                            // and the rest of the rows wait for the next round.
                            IDbAccess da = sqlHelper.GetDbAccess();
                            #region
                            //入库

                            WriteLogClass.Queue.Enqueue("读取哈药集团任务信息");

                            // Each row carries the fields of one RuKu plus djbs, which picks the
                            // bill kind for the code read and the write-back.
                            DataTable dtRu = da.ExecuteDataTable(procNorrirex,
                                new KeyValueModel("@type", "读取哈药入库"));
                            WriteLogClass.Queue.Enqueue($"共读取到{dtRu.Rows.Count}条入库单据信息");
                            int jtruid = 1;
                            foreach (DataRow row in dtRu.Rows)
                            {
                                RuKu ruKu = new RuKu()
                                {
                                    CORP_CODE = row["CORP_CODE"].ToString(),
                                    CREATER = row["CREATER"].ToString(),
                                    IN_DATE = row["IN_DATE"].ToString(),
                                    IN_NO = row["IN_NO"].ToString(),
                                    IN_TYPE = row["IN_TYPE"].ToString()
                                };
                                // 电子监管码
                                DataTable erweimaDt = da.ExecuteDataTable(procNorrirex,
                                    new KeyValueModel("@type", "读取哈药码"),
                                     new KeyValueModel("@djbh", row["IN_NO"].ToString()),
                                     new KeyValueModel("@djbs", row["djbs"].ToString()));
                                // CURCODE is the dzjgm column of every code row for this IN_NO and
                                // djbs. A bill with no code rows is still sent, with an empty
                                // list.
                                ruKu.CURCODE = erweimaDt.Rows.Cast<DataRow>().Select(d => d.Field<string>("dzjgm")).ToList();
                                string msg;
                                // On true, the write-back below uses the same IN_NO and djbs keys.
                                // On false, only the log line is written.
                                bool isUploadSuccess = haClass.UploadRuKu(ruKu, out msg);
                                if (isUploadSuccess)
                                {
                                    da.ExecuteNonQuery(procNorrirex,
                                       new KeyValueModel("@type", "哈药上传回写"),
                                        new KeyValueModel("@djbh", row["IN_NO"].ToString()),
                                        new KeyValueModel("@djbs", row["djbs"].ToString()));
                                    WriteLogClass.Queue.Enqueue($"{jtruid++}  单据{row["IN_NO"].ToString()}-类型{row["djbs"].ToString()}上传成功");
                                }
                                else
                                {
                                    WriteLogClass.Queue.Enqueue($"{jtruid++}  单据{row["IN_NO"].ToString()}-类型{row["djbs"].ToString()}上传失败{msg}");
                                }
                            }


                            //出库
                            DataTable dtChu = da.ExecuteDataTable(procNorrirex,
                                new KeyValueModel("@type", "读取哈药出库"));
                            WriteLogClass.Queue.Enqueue($"共读取到{dtChu.Rows.Count}条出库单据信息");
                            int jtchid = 1;
                            foreach (DataRow row in dtChu.Rows)
                            {
                                ChuKu chuKu = new ChuKu()
                                {
                                    INVTYPE = row["INVTYPE"].ToString(),
                                    FROMNO = row["FROMNO"].ToString(),
                                    TONO = row["TONO"].ToString(),
                                    INVNO = row["INVNO"].ToString(),
                                };
                                // 电子监管码
                                DataTable erweimaDt = da.ExecuteDataTable(procNorrirex,
                                    new KeyValueModel("@type", "读取哈药码"),
                                     new KeyValueModel("@djbh", row["INVNO"].ToString()),
                                     new KeyValueModel("@djbs", row["djbs"].ToString()));
                                // Uses the same code-read type as the inbound loop, keyed by INVNO
                                // and djbs.
                                chuKu.CURCODE = erweimaDt.Rows.Cast<DataRow>().Select(d => d.Field<string>("dzjgm")).ToList();
                                string msg;
                                bool isUploadSuccess = haClass.UploadChuKu(chuKu, out msg);
                                if (isUploadSuccess)
                                {
                                    da.ExecuteNonQuery(procNorrirex,
                                       new KeyValueModel("@type", "哈药上传回写"),
                                        new KeyValueModel("@djbh", row["INVNO"].ToString()),
                                        new KeyValueModel("@djbs", row["djbs"].ToString()));
                                    WriteLogClass.Queue.Enqueue($"{jtchid++}  单据{row["INVNO"].ToString()}-类型{row["djbs"].ToString()}上传成功");
                                }
                                else
                                {
                                    WriteLogClass.Queue.Enqueue($"{jtchid++}  单据{row["INVNO"].ToString()}-类型{row["djbs"].ToString()}上传失败{msg}");
                                }
                            }
                            #endregion
                        }
                    }
                    catch (Exception exception)
                    {
                        // Catches errors outside the catch for each row, such as a failed bill
                        // list read. Because the exception is handled here, the gate below is
                        // still released.
                        WriteLogClass.Queue.Enqueue(exception.Message);
                    }

                    // Releases the gate only after both parts have finished or failed.
                    Interlocked.Exchange(ref isOver, 1);

                });
                // Queues the round on the thread pool and returns at once. The callback does
                // nothing.
                t.BeginInvoke(d => { }, null);
            }
            // Decremented on every tick, including the tick that started a round.
            intervalH--;
            #region 码上放心下载
            // When the first service is off, intervalM is neither checked nor decremented, so the
            // download countdown pauses where it stands.
            if (!isMsfx) return;
            // intervalM starts at 10. Ticks 1 to 10 bring it to 0, so the first download is tried
            // on tick 11. Then it is reloaded to downTimeNum, for example 60, and decremented on
            // the same tick, so the next try comes 60 ticks later.
            if (intervalM <= 0)
            {
                // Reloaded before the gate is tried. A download dropped because an upload still
                // holds the gate waits a full downTimeNum.
                intervalM = downTimeNum;
                new Action(() =>
                {
                    // Shares the gate with the upload round. If the upload started earlier still
                    // holds it, this download is dropped.
                    if (Interlocked.Exchange(ref isOver, 0) == 0)
                    {
                        return;
                    }
                    try
                    {
                        if (string.IsNullOrWhiteSpace(Method.RefEntId) ||
                                 string.IsNullOrWhiteSpace(Method.EntId))
                        {
                            MessageBox.Show("当前企业编码为空！");
                        }
                        else
                        {
                            IDbAccess da = sqlHelper.GetDbAccess();

                            // Each row is a bill waiting for codes: djbh is the local bill number,
                            // shtxdh the counterpart's document number and msfxRefEntid the
                            // counterpart's code.
                            DataTable dt = da.ExecuteDataTable(procMsfx, new KeyValueModel("@type", "读取未下载"));
                            foreach (DataRow dr in dt.Rows)
                            {
                                string msfxRefEntid = dr["msfxRefEntid"].ToString();
                                string shtxdh = dr["shtxdh"].ToString();
                                string djbh = dr["djbh"].ToString();
                                //信息不全的，重新获取
                                if (string.IsNullOrWhiteSpace(msfxRefEntid) || string.IsNullOrWhiteSpace(shtxdh))
                                {
                                    // Rows missing either value are only logged. Nothing is
                                    // fetched, inserted or written back for them.
                                    WriteLogClass.Queue.Enqueue("订单" + djbh + "信息补全");


                                }
                                else
                                {
                                    #region
                                    //保存出入库记录
                                    AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain oneDetail =
                                        new AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain();
                                    string msg = "";
                                    // On true, GetShangYou fills oneDetail with the drugs and
                                    // codes of that document. On false, msg holds the reason.
                                    bool isExit = server.GetShangYou(msfxRefEntid, shtxdh, ref oneDetail, out msg);
                                    if (!isExit)
                                    {
                                        WriteLogClass.Queue.Enqueue("订单" + djbh + "出错：" + msg);
                                    }
                                    else
                                    {
                                        foreach (var drugInfo in oneDetail.DrugInfosDtoList)
                                        {
                                            foreach (var info in drugInfo.CodeInfoListDtoList)
                                            {
                                                // Inserts one row per code, with the local bill
                                                // number as djbh, the looked-up document number as
                                                // xgdjbh and the batch number of that drug. Each
                                                // outside value passes through SqlValue. Each insert
                                                // is a separate ExecuteNonQuery. If one throws, the
                                                // outer catch ends the round after the earlier
                                                // inserts have run and before this bill's
                                                // write-back.
                                                string sql = $@"INSERT INTO dbo.wms_dzjg_rk
                                            (djbh,
                                              dj_sn,
                                              dzjgm,
                                              is_zx,
                                              spid,
                                              pihao2,
                                              isk,
                                              dzjgm_type,
                                              dzyid,
                                              xgdjbh,
                                              ydj_sn
                                            )
                                    VALUES('{SqlValue(djbh)}', --djbh - varchar(25)
                                              0, --dj_sn - int
                                              '{SqlValue(info.Code)}', --dzjgm - varchar(24)
                                              '', --is_zx - char(2)
                                              '', --spid - char(11)
                                              '{SqlValue(drugInfo.ProduceBatchNo)}', --pihao2 - varchar(40)
                                              N'否', --isk - nchar(2)
                                              N'', --dzjgm_type - nchar(2)
                                              '系统下载', --dzyid - char(11)
                                              '{SqlValue(shtxdh)}', --xgdjbh - varchar(15)
                                              0-- ydj_sn - int
                                            )";
                                                da.ExecuteNonQuery(sql);

                                            }
                                        }
                                    }
                                    // 回写返回码
                                    if (isExit) da.ExecuteNonQuery(procMsfx,
                                        new KeyValueModel("@type", "下载回写"),
                                         new KeyValueModel("@djbh", djbh));
                                    #endregion
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // Only the message text is logged. The gate is released on the next line
                        // in every case.
                        WriteLogClass.Queue.Enqueue(exception.Message);

                    }

                    Interlocked.Exchange(ref isOver, 1);
                }).BeginInvoke(null, null);
            }
            // Decremented on every tick while the first service is on.
            intervalM--;
            #endregion
        }
        /// <summary>
        /// 应用程序加载
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Returns at once. Registration is checked on a worker thread and may start timer1
            // later from its callback.
            GetReg();
            currentCom = ini.ReadValue("Cur", "Company");

            // Hours become seconds: "2" gives 7200. An empty, missing or non-numeric value leaves
            // h at 0, which counts as one hour, 3600. A negative value is kept, so intervalH is
            // reloaded to a value of 0 or less and a round is tried on every tick.
            string hour = ini.ReadValue("Timer", "Hour");
            int.TryParse(hour, out int h);
            updateTimeNum = (h == 0 ? 1 : h) * 3600;

            // Minutes become seconds: "5" gives 300, and 0 or unparsable text gives 60.
            string m = ini.ReadValue("Timer", "Minute");
            int.TryParse(m, out int m1);
            downTimeNum = (m1 == 0 ? 1 : m1) * 60;
            // GetSetting must run before any service call because it fills the static fields of
            // Method and HaMethod. GetOption decides which parts of a round run and picks the
            // database type.
            GetSetting();
            GetOption();
        }
        /// <summary>
        /// 自动任务开始
        /// </summary>
        private void tsbStart_Click(object sender, EventArgs e)
        {
            // Without registration the timer is not started and the buttons stay as they are.
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // Starting the timer switches on the automatic rounds. intervalH and intervalM are not
            // reset, so after a stop and restart the countdowns go on from where they stopped.
            this.timer1.Start();
            this.tsbStart.Enabled = false;
            this.tsbStop.Enabled = true;
        }
        /// <summary>
        /// 自动任务结束
        /// </summary>
        private void tsbStop_Click(object sender, EventArgs e)
        {
            // Stopping the timer only prevents new rounds. A round already running on the thread
            // pool goes on to its end and releases the gate as usual.
            this.timer1.Stop();
            this.tsbStart.Enabled = true;
            this.tsbStop.Enabled = false;
        }
        /// <summary>
        /// 使软件在托盘内
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // Reverses FrmMain_Resize: the window is restored and shown in the taskbar again.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
                this.ShowInTaskbar = true;
            }
        }

        private void FrmMain_Resize(object sender, EventArgs e)
        {
            // When minimized, the window leaves the taskbar and stays reachable only through the
            // tray icon.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.ShowInTaskbar = false;
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {

        }

        #region tsbList
        private void tsmStartSetUp_Click(object sender, EventArgs e)
        {
            RegistryKey localMachine = Registry.LocalMachine;
            // Adds a value under the machine-wide Run key pointing at this executable, so Windows
            // starts the program at logon. Writing under LocalMachine needs administrator rights.
            // Without them CreateSubKey throws, and the success message is never reached.
            RegistryKey runKey = localMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            runKey.SetValue("云桥信息对接系统", Application.ExecutablePath);
            runKey.Close();
            localMachine.Close();
            MessageBox.Show("设置成功！");
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FrmMain_FormClosing, which ends the whole process.
            this.Close();
        }
        private void TsmUpdateCur_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // Any text the dialog returns, blank included, is saved in memory and in the ini file.
            // TsmGetCurEntId_Click refuses a blank name later.
            FrmWriteSomeThing frmDw = new FrmWriteSomeThing();
            frmDw.Text = "当前企业名称";
            DialogResult rslt = frmDw.ShowDialog();
            if (rslt != DialogResult.OK)
                return;
            currentCom = frmDw.Value;
            ini.WriteValue("Cur", "Company", currentCom);
        }

        private void TsmGetCurEntId_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            if (string.IsNullOrWhiteSpace(currentCom))
            {
                MessageBox.Show("当前企业为空");
                return;
            }
            string entId = "";
            string refentId = "";

            // Looks up both codes by company name. On failure, msg is shown and nothing is saved.
            bool isSuc = server.GetEntId(currentCom, ref entId, ref refentId, out string msg);
            if (isSuc == false)
            {
                MessageBox.Show(msg);
                return;
            }
            // Saved both to the ini file, so GetSetting loads them at the next start, and to the
            // static Method fields, so the next timer round and CheckState use them at once.
            ini.WriteValue("setting", "refentid", refentId);
            ini.WriteValue("setting", "entid", entId);
            Method.RefEntId = refentId;
            Method.EntId = entId;
            MessageBox.Show("操作成功");
        }
        private void TsmGetJgm_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // CheckState makes sure automatic mode is off and the gate is free. This handler then
            // does all its work on the UI thread without taking the gate, so the window does not
            // respond until it ends.
            if (!CheckState())
            {
                return;
            }
            IDbAccess da = sqlHelper.GetDbAccess();

            DataTable dt = da.ExecuteDataTable(procMsfx,
                new KeyValueModel("@type", "读取单位"));
            SelectForm sf = new SelectForm(dt);
            sf.SetForm("选择单位");
            DialogResult rslt = sf.ShowDialog();
            if (rslt != DialogResult.OK) return;

            // Takes the first row of a DataTable.Select filter built from SelectForm.WMSID. If
            // nothing matches, indexing [0] throws, and this handler does not catch it.
            DataRow row = dt.Select("WMSID《0 = " + SelectForm.WMSID)[0];
            string msfxRefEntid = row["msfxRefEntid"].ToString();
            if (string.IsNullOrEmpty(msfxRefEntid))
            {
                MessageBox.Show("该企业信息不完整！");
                return;
            }

            // First input: the local bill number, saved as djbh.
            FrmWriteSomeThing fwd = new FrmWriteSomeThing();
            fwd.Text = @"请输入企业单据编号";
            if (fwd.ShowDialog() != DialogResult.OK) return;

            // Second input: the counterpart's document number. It is used for the lookup and saved
            // as xgdjbh.
            FrmWriteSomeThing fwsh = new FrmWriteSomeThing();
            fwsh.Text = @"请输入随货同行单据编号";
            if (fwsh.ShowDialog() != DialogResult.OK) return;


            AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain oneDetail =
                new AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain();
            string msg = "";
            // Called on the UI thread, so the window waits for the reply.
            bool isExit = server.GetShangYou(msfxRefEntid, fwsh.Value, ref oneDetail, out msg);
            if (isExit)
            {
                foreach (var drugInfo in oneDetail.DrugInfosDtoList)
                {
                    foreach (var info in drugInfo.CodeInfoListDtoList)
                    {
                        // Same insert as the timed download, row by row. No procMsfx write-back
                        // follows here.
                        string sql = $@"INSERT INTO dbo.wms_dzjg_rk
                                            (djbh,
                                              dj_sn,
                                              dzjgm,
                                              is_zx,
                                              spid,
                                              pihao2,
                                              isk,
                                              dzjgm_type,
                                              dzyid,
                                              xgdjbh,
                                              ydj_sn
                                            )
                                    VALUES('{SqlValue(fwd.Value)}', --djbh - varchar(25)
                                              0, --dj_sn - int
                                              '{SqlValue(info.Code)}', --dzjgm - varchar(24)
                                              '', --is_zx - char(2)
                                              '', --spid - char(11)
                                              '{SqlValue(drugInfo.ProduceBatchNo)}', --pihao2 - varchar(40)
                                              N'否', --isk - nchar(2)
                                              N'', --dzjgm_type - nchar(2)
                                              '系统下载', --dzyid - char(11)
                                              '{SqlValue(fwsh.Value)}', --xgdjbh - varchar(15)
                                              0-- ydj_sn - int
                                            )";
                        da.ExecuteNonQuery(sql);

                    }
                }
            }
            else
            {
                // Shows the lookup failure reason. Nothing has been inserted for this document.
                MessageBox.Show(msg);
            }


        }

        private void TsmGetAllJgm_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            if (!CheckState())
            {
                return;
            }

            // Start and End from this dialog are used for every page request below.
            FrmSelectDate fsd = new FrmSelectDate();
            if (fsd.ShowDialog() != DialogResult.OK) return;



            AlibabaAlihealthDrugKytListupoutResponse.PageInfoDtoDomain page =
                new AlibabaAlihealthDrugKytListupoutResponse.PageInfoDtoDomain();
            // Page numbers start at 1. i is raised in the loop condition below.
            int i = 1;
            // Page i = 1 gives the total. The later pages of 200 bills are fetched below.
            bool isOkMsfx = server.GetShangYouByDate(fsd.Start, fsd.End, i, ref page, out string msg);
            if (!isOkMsfx)
            {
                WriteLogClass.Queue.Enqueue(msg);
            }
            else
            {
                // TotalNum / 200 is integer division. For example, 450 records log 2 here.
                WriteLogClass.Queue.Enqueue($"本次日期范围内共获取{page.TotalNum}条记录,分{page.TotalNum / 200}次保存");
                // With no records, nothing is fetched or saved.
                if (page.TotalNum == 0) return;
                List<KeyValueModel> bills = new List<KeyValueModel>();
                // Collects (counterpart code, bill code) pairs page by page. For a TotalNum of
                // 450: page 1 is collected; 1*200 < 450, so i becomes 2 and page 2 is fetched;
                // 2*200 < 450, so page 3 is fetched; 3*200 is not below 450, so the loop stops. A
                // failed fetch makes isOkMsfx false and also ends the loop. The fetch is only
                // tried when the size test passes.
                do
                {
                    foreach (AlibabaAlihealthDrugKytListupoutResponse.BillUpOutDetailDoDomain detailDoDomain in page.ResultList)
                    {
                        bills.Add(new KeyValueModel(detailDoDomain.FromRefUserId, detailDoDomain.BillCode));
                    }
                } while (i++ * 200 < page.TotalNum &&
                         (isOkMsfx = server.GetShangYouByDate(fsd.Start, fsd.End, i, ref page, out msg)));
                // After a failed page, the reason is logged, and the pairs already collected are
                // still saved below.
                if (!isOkMsfx) WriteLogClass.Queue.Enqueue(msg);
                IDbAccess da = sqlHelper.GetDbAccess();
                foreach (KeyValueModel m in bills)
                {
                    //保存出入库记录
                    AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain oneDetail =
                        new AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain();
                    // m.Key is the counterpart code FromRefUserId and m.Value the bill code. Each
                    // bill costs one more service call on the UI thread.
                    bool isExit = server.GetShangYou(m.Key, m.Value, ref oneDetail, out msg);
                    if (isExit)
                    {
                        foreach (var drugInfo in oneDetail.DrugInfosDtoList)
                        {
                            foreach (var info in drugInfo.CodeInfoListDtoList)
                            {
                                // Unlike the other inserts, ydj_sn is not listed, and the bill
                                // code fills both djbh and xgdjbh.
                                string sql = $@"INSERT INTO dbo.wms_dzjg_rk
                                            (djbh,
                                              dj_sn,
                                              dzjgm,
                                              is_zx,
                                              spid,
                                              pihao2,
                                              isk,
                                              dzjgm_type,
                                              dzyid,
                                              xgdjbh
                                            )
                                    VALUES('{SqlValue(m.Value)}', --djbh - varchar(25)
                                              0, --dj_sn - int
                                              '{SqlValue(info.Code)}', --dzjgm - varchar(24)
                                              '', --is_zx - char(2)
                                              '', --spid - char(11)
                                              '{SqlValue(drugInfo.ProduceBatchNo)}', --pihao2 - varchar(40)
                                              N'否', --isk - nchar(2)
                                              N'', --dzjgm_type - nchar(2)
                                              '系统下载', --dzyid - char(11)
                                              '{SqlValue(m.Value)}' --xgdjbh - varchar(15)
                                            )";
                                da.ExecuteNonQuery(sql);

                            }
                        }
                    }
                    else
                    {
                        // Each failed bill opens a blocking message box. The loop goes on with the
                        // next bill after it is closed.
                        MessageBox.Show(msg);
                    }
                }
            }



        }

        private void TsmGetSomeoneEntId_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            try
            {

                IDbAccess da = sqlHelper.GetDbAccess();

                // Loads the unit list for manual selection with its own @type value.
                DataTable dt = da.ExecuteDataTable(procMsfx,
                    new KeyValueModel("@type", "读取单位手动"));
                SelectForm sf = new SelectForm(dt);
                sf.SetForm("选择单位");
                DialogResult rslt = sf.ShowDialog();
                if (rslt != DialogResult.OK) return;


                // Same first-match Select as in TsmGetJgm_Click. If nothing matches, the exception
                // goes to the catch below.
                DataRow row = dt.Select("WMSID《0 = " + SelectForm.WMSID)[0];
                string entId = "";
                string refEntId = "";
                string dwmch = row["dwmch"].ToString();
                // The unit name is preset in FrmSelectMsfx. The codes the user picks there are
                // taken as returned and saved without another lookup.
                FrmSelectMsfx fsm = new FrmSelectMsfx();
                fsm.EntName = dwmch;
                DialogResult rsltDw = fsm.ShowDialog();
                if (rsltDw != DialogResult.OK)
                    return;
                entId = fsm.EntId;
                refEntId = fsm.RefEntId;


                // UpdateMchk returns either its success text or the exception message, and the
                // user sees it either way.
                string msg = UpdateMchk(row["dwbh"].ToString(), entId, refEntId);
                MessageBox.Show(msg);

            }
            catch (Exception exception)
            {
                // Errors from the list read, the selection or the dialogs end here and go to the
                // error log through LogHelper.
                LogHelper.WriteErrorMsg("更新指定单位编码", exception, true);
            }

        }
        private void TsmGetBusinessEntid_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            try
            {

                // Runs on the UI thread, so the user gets a message box if automatic mode is on or
                // a job is running. The worker below still has to win the gate.
                if (!CheckState())
                {
                    return;
                }
                // Same batch as the daily job in TiMchk_Tick, started by hand on a thread-pool
                // thread.
                Action a1 = new Action(() =>
                {
                    if (Interlocked.Exchange(ref isOver, 0) == 0)
                    {
                        return;
                    }

                    try
                    {
                        WriteLogClass.Queue.Enqueue("正在获取信息！");
                        IDbAccess da = sqlHelper.GetDbAccess();

                        DataTable dt = da.ExecuteDataTable(procMsfx,
                            new KeyValueModel("@type", "读取单位"));
                        WriteLogClass.Queue.Enqueue($"已获取{dt.Rows.Count}条任务！");
                        // i numbers the attempts from 1, j counts saved units and z counts
                        // failures. With three units where the second lookup fails, the log shows
                        // attempts 1, 2 and 3 and ends with j=2, z=1.
                        int i = 1;
                        int j = 0;
                        int z = 0;
                        foreach (DataRow row in dt.Rows)
                        {
                            try
                            {
                                string entId = "";
                                string refEntId = "";
                                string dwmch = row["dwmch"].ToString();
                                // Looks up each unit by its name and fills both codes by ref.
                                bool isSuccess = server.GetWlEntId(dwmch, ref entId, ref refEntId, out string msg);
                                if (!isSuccess)
                                {
                                    z++;
                                    WriteLogClass.Queue.Enqueue($"第{i++}次   {dwmch}请求出错：{msg}！");
                                    continue;
                                }

                                // Saved under the local key dwbh. A database error comes back as
                                // text in s and still counts as a success in j.
                                string s = UpdateMchk(row["dwbh"].ToString(), entId, refEntId);
                                WriteLogClass.Queue.Enqueue($"第{i++}次   {dwmch}：{s}！");
                                j++;
                            }
                            catch (Exception exception)
                            {
                                z++;
                                WriteLogClass.Queue.Enqueue($"第{i++}次  系统出错请求出错：{exception.Message}！");
                                continue;
                            }

                            // The 500 ms pause follows only successful units. continue on failure
                            // skips it.
                            Thread.Sleep(500);
                        }
                        WriteLogClass.Queue.Enqueue($"执行完毕，共成功{j}次，失败{z}次！");
                    }
                    finally
                    {
                        // Released in a finally block, so a failed unit read does not leave the gate
                        // closed.
                        Interlocked.Exchange(ref isOver, 1);
                    }

                });
                a1.BeginInvoke(null, null);
            }
            catch (Exception exception)
            {
                LogHelper.WriteErrorMsg("更新指定单位编码", exception, true);
            }
        }


        #endregion

        /// <summary>
        /// Environment.Exit ends the process at once with code 0. Closing the window, also through
        /// the tray exit item, stops any round on the thread pool part way through, and closing
        /// cannot be cancelled here.
        /// </summary>
        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Environment.Exit(0);
        }
        /// <summary>
        /// 写文本日志
        /// </summary>
        private void TiLog_Tick(object sender, EventArgs e)
        {


            // The Log folder is checked on every tick and created under the program folder when
            // missing.
            string path = AppDomain.CurrentDomain.BaseDirectory;
            string dirPath = path + "\\Log";
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }


            // One file per day, named from the current date in yyyyMMdd form followed by log.txt.
            path = dirPath + "\\" + DateTime.Now.ToString("yyyyMMdd") + "log.txt";


            // Takes at most one message per tick. With tiLog at 500 ms, the queue drains at up to
            // two messages a second, so a burst appears in the list and the file with a delay, in
            // order.
            if (!WriteLogClass.Queue.TryDequeue(out string message)) return;

            // Blank messages are dropped and not shown or written.
            if (string.IsNullOrWhiteSpace(message))
            {
                return;
            }

            try
            {
                // Timer ticks run on the UI thread, so AddRunningInfo adds directly. If the file
                // write fails, the message is already in the list and the error text is added
                // after it, but the file never gets that line.
                AddRunningInfo(message);
                File.AppendAllText(path, message + Environment.NewLine);
            }
            catch (Exception exception)
            {
                AddRunningInfo(exception.Message);
            }


        }

        #region

        private void TsbUpdateTime_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            FrmWriteSomeThing frmDw = new FrmWriteSomeThing();
            // The value entered is the upload interval in hours and is stored under Timer/Hour.
            frmDw.Text = "整点上传时间(h)";
            DialogResult rslt = frmDw.ShowDialog();
            if (rslt != DialogResult.OK)
                return;
            var time = frmDw.Value;
            try
            {
                // Any integer is accepted and saved. As on loading, 0 means one hour. The new
                // interval is used the next time intervalH is reloaded, not the current countdown.
                int a = int.Parse(time);
                ini.WriteValue("Timer", "Hour", a.ToString());
                updateTimeNum = (a == 0 ? 1 : a) * 3600;
            }
            catch
            {
                MessageBox.Show("请输入整数");
            }


        }

        private void TsbDownLoadTime_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            FrmWriteSomeThing frmDw = new FrmWriteSomeThing();
            // The value entered is the download interval in minutes and is stored under
            // Timer/Minute.
            frmDw.Text = "下载时间间隔(m)";
            DialogResult rslt = frmDw.ShowDialog();
            if (rslt != DialogResult.OK)
                return;
            var time = frmDw.Value;
            try
            {
                // As above, 0 means one minute, and the new value is used only when intervalM is
                // next reloaded.
                int a = int.Parse(time);
                ini.WriteValue("Timer", "Minute", a.ToString());
                downTimeNum = (a == 0 ? 1 : a) * 60;
            }
            catch
            {
                MessageBox.Show("请输入整数");
            }
        }
        #endregion
        /// <summary>
        /// 更新码上放心单位编码
        /// </summary>
        public string UpdateMchk(string dwbh, string entid, string refentid)
        {
            // Returned unchanged when the procedure call does not throw.
            string msg = "更新成功";
            try
            {
                // The @type value selects the update branch of procMsfx. The local key dwbh and
                // both codes are passed as parameters.
                KeyValueModel[] param =
                {
                    new KeyValueModel("@type", "更新编码"),
                    new KeyValueModel("@entid", entid),
                    new KeyValueModel("@dwbh", dwbh),
                    new KeyValueModel("@refentid", refentid)
                };
                // GetDbAccess is inside the try too, so connection errors also come back as the
                // returned text and are not thrown.
                IDbAccess da = sqlHelper.GetDbAccess();
                da.ExecuteNonQuery(procMsfx, param);

            }
            catch (Exception exception)
            {
                LogHelper.WriteErrorMsg("更新单位编码", exception);
                msg = exception.Message;
            }
            return msg;
        }
        /// <summary>
        /// 每天定时更新码上放心单位编码
        /// </summary>
        private void TiMchk_Tick(object sender, EventArgs e)
        {
            // tiMchk ticks every 1000 ms, so this test passes on every tick during the minute
            // 07:50 local time, up to about 60 ticks. The first one takes the gate, and later
            // ticks return at the gate while the batch runs. If the batch ends before 07:51,
            // another tick starts it again. This job does not depend on registration or on timer1
            // running.
            if (DateTime.Now.Hour != 7 || DateTime.Now.Minute != 50) return;
            Action a1 = new Action(() =>
            {
                if (Interlocked.Exchange(ref isOver, 0) == 0)
                {
                    return;
                }

                try
                {
                    WriteLogClass.Queue.Enqueue("正在获取信息！");
                    IDbAccess da = sqlHelper.GetDbAccess();

                    DataTable dt = da.ExecuteDataTable(procMsfx,
                        new KeyValueModel("@type", "读取单位"));
                    WriteLogClass.Queue.Enqueue($"已获取{dt.Rows.Count}条任务！");
                    // Same counters as in TsmGetBusinessEntid_Click: i numbers the attempts, j
                    // counts saves and z counts failures.
                    int i = 1;
                    int j = 0;
                    int z = 0;
                    foreach (DataRow row in dt.Rows)
                    {
                        try
                        {
                            string entId = "";
                            string refEntId = "";
                            string dwmch = row["dwmch"].ToString();
                            bool isSuccess = server.GetWlEntId(dwmch, ref entId, ref refEntId, out string msg);
                            if (!isSuccess)
                            {
                                z++;
                                WriteLogClass.Queue.Enqueue($"第{i++}次   {dwmch}请求出错：{msg}！");
                                continue;
                            }

                            string s = UpdateMchk(row["dwbh"].ToString(), entId, refEntId);
                            WriteLogClass.Queue.Enqueue($"第{i++}次   {dwmch}：{s}！");
                            j++;
                        }
                        catch (Exception exception)
                        {
                            z++;
                            WriteLogClass.Queue.Enqueue($"第{i++}次  系统出错请求出错：{exception.Message}！");
                            continue;
                        }

                        // The pause follows only successful units, and continue on failure skips
                        // it.
                        Thread.Sleep(500);
                    }
                    WriteLogClass.Queue.Enqueue($"执行完毕，共成功{j}次，失败{z}次！");
                }
                finally
                {
                    // Released in a finally block, so a failed unit read does not leave the gate
                    // closed.
                    Interlocked.Exchange(ref isOver, 1);
                }

            });
            a1.BeginInvoke(null, null);
        }

        private void 测试ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void tsmGetHaSelf_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // Runs on the UI thread, without CheckState and without the gate.
            HaMethod haClass = new HaMethod();
            string msg;
            // Returns null on failure, with the reason in msg. The values are only written to the
            // PriveLor ini section, not to HaMethod.
            CompanySelf self = haClass.GetSelf(out msg);
            if (self != null)
            {
                ini.WriteValue("PriveLor", "corpCode", self.corpCode);
                ini.WriteValue("PriveLor", "corpId", self.corpId.ToString());
                ini.WriteValue("PriveLor", "corpName", self.corpName);
                ini.WriteValue("PriveLor", "corpType", self.corpType);
                ini.WriteValue("PriveLor", "userDisplayName", self.userDisplayName);
                ini.WriteValue("PriveLor", "userId", self.userId);
                ini.WriteValue("PriveLor", "HyuserName", self.userName);
                // Only the log queue is used here. The line appears in the list on a later tiLog
                // tick.
                WriteLogClass.Queue.Enqueue("获取当前企业信息成功:" + self.corpId);
            }
            else
            {
                WriteLogClass.Queue.Enqueue("获取当前企业信息失败:" + msg);
            }

        }

        private void tsmGetHaCompany_Click(object sender, EventArgs e)
        {
            if (!isRegisiter)
            {
                MessageBoxShow.ShowWarn("请先注册！");
                return;
            }
            // CheckState refuses while automatic mode is on or a gated job runs. The job below
            // never takes the gate, so a later timed round can run at the same time.
            if (!CheckState()) return;
            Action a1 = new Action(() =>
            {
                try
                {
                    WriteLogClass.Queue.Enqueue("开始同步往来单位！");
                    HaMethod haClass = new HaMethod();
                    string msg;
                    // A count of 0 or less means failure or nothing to fetch. The job stops with a
                    // log line.
                    int count = haClass.GetCompanyCount(out msg);
                    if (count <= 0)
                    {
                        WriteLogClass.Queue.Enqueue("获取往来单位个数失败:" + msg);
                        return;
                    }
                    int remainder;
                    // Pages of 100: a count of 250 gives 2 with remainder 50, so times becomes 3
                    // and pages 1 to 3 are requested.
                    int times = Math.DivRem(count, 100, out remainder);
                    if (remainder > 0) times++;
                    WriteLogClass.Queue.Enqueue($"计划同步{count}个往来单位，分{times}次进行！");
                    for (int i = 1; i <= times; i++)
                    {
                        // A null page stops the sync. Pages already merged are kept.
                        var companies = haClass.GetCompanies(i, out msg);
                        if (companies == null)
                        {
                            WriteLogClass.Queue.Enqueue($"第{i}同步往来单位出错{msg}！");
                            return;
                        }

                        // Each page is passed to DataServer.Merge with "corpId" as the key name
                        // argument.
                        DataServer.Merge(companies, "corpId");
                        WriteLogClass.Queue.Enqueue($"第{i}同步往来单位成功！");
                    }
                }
                catch (Exception exception)
                {
                    WriteLogClass.Queue.Enqueue("同步往来单位发生异常:" + exception.Message + "！");
                    LogHelper.WriteErrorMsg("同步往来单位", exception);
                }
            });
            a1.BeginInvoke(null, null);
        }

    private void tsmStartOption_Click(object sender, EventArgs e)
    {
        if (!isRegisiter)
        {
            MessageBoxShow.ShowWarn("请先注册！");
            return;
        }
        // GetOption runs after the dialog closes, whatever button was used, so saved changes take
        // effect at once, even in a running timer round.
        FrmOption fro = new FrmOption();
        fro.ShowDialog();
        GetOption();
    }
    /// <summary>
    /// 获取启用项及数据库类型设置
    /// </summary>
    private void GetOption()
    {
        // A blank or missing value means off. Any other text goes to bool.Parse, which accepts
        // true or false in any letter case and throws FormatException otherwise.
        var isMsfxString = ini.ReadValue("FangAn", "Msfx");
        var isNorrirexString = ini.ReadValue("FangAn", "Norrirex");
        isMsfx = !string.IsNullOrWhiteSpace(isMsfxString) && bool.Parse(isMsfxString);
        isNorrirex = !string.IsNullOrWhiteSpace(isNorrirexString) && bool.Parse(isNorrirexString);
        var sqltype = ini.ReadValue("SQLType", "SQL");
        // Only the exact text Oracle selects Oracle. Blank, missing or other text, including a
        // different letter case, selects SQL Server.
        SqlExec.link = sqltype == "Oracle" ? LinkType.Oracle : LinkType.SQLServer;
    }
    /// <summary>
    /// 获取设置信息
    /// </summary>
    public void GetSetting()
    {
        // These static fields are read by every Method call. RefEntId and EntId are also the
        // values that CheckState and the timer rounds require to be non-blank.
        Method.AppKey = ini.ReadValue("setting", "appkey");
        Method.Secret = ini.ReadValue("setting", "secret");
        Method.Url = ini.ReadValue("setting", "url");
        Method.RefEntId = ini.ReadValue("setting", "refentid");
        Method.EntId = ini.ReadValue("setting", "entid");

        // The PriveLor section is read with these exact key names. tsmGetHaSelf_Click writes
        // different keys to the same section.
        HaMethod.UserName = ini.ReadValue("PriveLor", "UserName");
        HaMethod.Password = ini.ReadValue("PriveLor", "Password");
        HaMethod.PhoneSn = ini.ReadValue("PriveLor", "PhoneSn");
        HaMethod.Url = ini.ReadValue("PriveLor", "Url");
    }

    private void tsmRegister_Click(object sender, EventArgs e)
    {
        // Not gated by registration, so an unregistered copy can open it. After OK, GetReg runs
        // again and may switch on automatic mode.
        FrmSetIp fsi = new FrmSetIp();
        DialogResult rslt = fsi.ShowDialog();
        if (rslt != DialogResult.OK) return;
        GetReg();
    }
    /// <summary>
    /// 异步获取注册状态
    /// </summary>
    private void GetReg()
    {
        //获取注册信息
        toolStrip1.Enabled = false;
        // The toolbar stays disabled until the check returns, so no menu action can run while
        // isRegisiter is still being decided.
        this.Cursor = Cursors.WaitCursor;
        Action a = new Action(() =>
        {
            // Runs on a thread-pool thread. isRegisiter is written here and read later on the UI
            // thread.
            isRegisiter = register.GetReg();
        });
        // The callback runs on the pool thread when the check ends. this.BeginInvoke posts the UI
        // work to the UI thread without waiting.
        a.BeginInvoke(d =>
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                toolStrip1.Enabled = true;
                this.Cursor = Cursors.Default;
                // When unregistered, only the toolbar and cursor are restored and the timer stays
                // off. When registered, automatic mode starts with no click, as in tsbStart_Click.
                if (!isRegisiter) return;
                timer1.Start();
                tsbStart.Enabled = false;
                tsbStop.Enabled = true;
            }));
        }, null);
    }
}
}
