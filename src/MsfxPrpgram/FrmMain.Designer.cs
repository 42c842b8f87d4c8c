namespace MsfxPrpgram
{
    partial class FrmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.lstRunningInfo = new System.Windows.Forms.ListBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbStart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmGetJgm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGetAllJgmByDate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmGetHaSelf = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGetHaCompany = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmGetCurEntId = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGetBusinessEntid = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGetSomeoneEntId = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmUpdateCur = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton5 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbDownLoadTime = new System.Windows.Forms.ToolStripButton();
            this.tsbUpdateTime = new System.Windows.Forms.ToolStripButton();
            this.tsmStartOption = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmStartSetUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tiLog = new System.Windows.Forms.Timer(this.components);
            this.tiMchk = new System.Windows.Forms.Timer(this.components);
            this.tsmRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstRunningInfo
            // 
            this.lstRunningInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstRunningInfo.FormattingEnabled = true;
            this.lstRunningInfo.ItemHeight = 12;
            this.lstRunningInfo.Location = new System.Drawing.Point(0, 25);
            this.lstRunningInfo.Margin = new System.Windows.Forms.Padding(2);
            this.lstRunningInfo.Name = "lstRunningInfo";
            this.lstRunningInfo.Size = new System.Drawing.Size(913, 454);
            this.lstRunningInfo.TabIndex = 1;
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripSeparator1,
            this.tsbStart,
            this.toolStripSeparator2,
            this.tsbStop,
            this.toolStripSeparator3,
            this.toolStripDropDownButton1,
            this.toolStripSeparator5,
            this.toolStripDropDownButton4,
            this.toolStripSeparator4,
            this.toolStripDropDownButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(913, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(188, 22);
            this.toolStripLabel1.Text = "码上放心电子监管码自动上传程序";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbStart
            // 
            this.tsbStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbStart.Image = ((System.Drawing.Image)(resources.GetObject("tsbStart.Image")));
            this.tsbStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStart.Name = "tsbStart";
            this.tsbStart.Size = new System.Drawing.Size(36, 22);
            this.tsbStart.Text = "开启";
            this.tsbStart.Click += new System.EventHandler(this.tsbStart_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbStop
            // 
            this.tsbStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbStop.Image = ((System.Drawing.Image)(resources.GetObject("tsbStop.Image")));
            this.tsbStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbStop.Name = "tsbStop";
            this.tsbStop.Size = new System.Drawing.Size(36, 22);
            this.tsbStop.Text = "关闭";
            this.tsbStop.Click += new System.EventHandler(this.tsbStop_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmGetJgm,
            this.tsmGetAllJgmByDate});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(81, 22);
            this.toolStripDropDownButton1.Text = "下载监管码";
            // 
            // tsmGetJgm
            // 
            this.tsmGetJgm.Name = "tsmGetJgm";
            this.tsmGetJgm.Size = new System.Drawing.Size(184, 22);
            this.tsmGetJgm.Text = "手动下载监管码";
            this.tsmGetJgm.Click += new System.EventHandler(this.TsmGetJgm_Click);
            // 
            // tsmGetAllJgmByDate
            // 
            this.tsmGetAllJgmByDate.Name = "tsmGetAllJgmByDate";
            this.tsmGetAllJgmByDate.Size = new System.Drawing.Size(184, 22);
            this.tsmGetAllJgmByDate.Text = "依据日期下载监管码";
            this.tsmGetAllJgmByDate.Click += new System.EventHandler(this.TsmGetAllJgm_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton3,
            this.toolStripDropDownButton2});
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(69, 22);
            this.toolStripDropDownButton4.Text = "企业编码";
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmGetHaSelf,
            this.tsmGetHaCompany});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(122, 21);
            this.toolStripDropDownButton3.Text = "哈药集团-企业编码";
            // 
            // tsmGetHaSelf
            // 
            this.tsmGetHaSelf.Name = "tsmGetHaSelf";
            this.tsmGetHaSelf.Size = new System.Drawing.Size(172, 22);
            this.tsmGetHaSelf.Text = "获取当前企业编码";
            this.tsmGetHaSelf.Click += new System.EventHandler(this.tsmGetHaSelf_Click);
            // 
            // tsmGetHaCompany
            // 
            this.tsmGetHaCompany.Name = "tsmGetHaCompany";
            this.tsmGetHaCompany.Size = new System.Drawing.Size(172, 22);
            this.tsmGetHaCompany.Text = "获取往来企业编码";
            this.tsmGetHaCompany.Click += new System.EventHandler(this.tsmGetHaCompany_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmGetCurEntId,
            this.tsmGetBusinessEntid,
            this.tsmGetSomeoneEntId,
            this.tsmUpdateCur});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(122, 21);
            this.toolStripDropDownButton2.Text = "码上放心-企业编码";
            // 
            // tsmGetCurEntId
            // 
            this.tsmGetCurEntId.Name = "tsmGetCurEntId";
            this.tsmGetCurEntId.Size = new System.Drawing.Size(196, 22);
            this.tsmGetCurEntId.Text = "获取当前企业编码";
            this.tsmGetCurEntId.Click += new System.EventHandler(this.TsmGetCurEntId_Click);
            // 
            // tsmGetBusinessEntid
            // 
            this.tsmGetBusinessEntid.Name = "tsmGetBusinessEntid";
            this.tsmGetBusinessEntid.Size = new System.Drawing.Size(196, 22);
            this.tsmGetBusinessEntid.Text = "获取往来单位企业编码";
            this.tsmGetBusinessEntid.Click += new System.EventHandler(this.TsmGetBusinessEntid_Click);
            // 
            // tsmGetSomeoneEntId
            // 
            this.tsmGetSomeoneEntId.Name = "tsmGetSomeoneEntId";
            this.tsmGetSomeoneEntId.Size = new System.Drawing.Size(196, 22);
            this.tsmGetSomeoneEntId.Text = "获取指定单位编码";
            this.tsmGetSomeoneEntId.Click += new System.EventHandler(this.TsmGetSomeoneEntId_Click);
            // 
            // tsmUpdateCur
            // 
            this.tsmUpdateCur.Name = "tsmUpdateCur";
            this.tsmUpdateCur.Size = new System.Drawing.Size(196, 22);
            this.tsmUpdateCur.Text = "修改当前企业";
            this.tsmUpdateCur.Click += new System.EventHandler(this.TsmUpdateCur_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownButton5
            // 
            this.toolStripDropDownButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbDownLoadTime,
            this.tsbUpdateTime,
            this.tsmStartOption,
            this.tsmRegister});
            this.toolStripDropDownButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton5.Image")));
            this.toolStripDropDownButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton5.Name = "toolStripDropDownButton5";
            this.toolStripDropDownButton5.Size = new System.Drawing.Size(45, 22);
            this.toolStripDropDownButton5.Text = "设置";
            // 
            // tsbDownLoadTime
            // 
            this.tsbDownLoadTime.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDownLoadTime.Image = ((System.Drawing.Image)(resources.GetObject("tsbDownLoadTime.Image")));
            this.tsbDownLoadTime.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDownLoadTime.Name = "tsbDownLoadTime";
            this.tsbDownLoadTime.Size = new System.Drawing.Size(84, 21);
            this.tsbDownLoadTime.Text = "下载时间间隔";
            this.tsbDownLoadTime.Click += new System.EventHandler(this.TsbDownLoadTime_Click);
            // 
            // tsbUpdateTime
            // 
            this.tsbUpdateTime.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbUpdateTime.Image = ((System.Drawing.Image)(resources.GetObject("tsbUpdateTime.Image")));
            this.tsbUpdateTime.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUpdateTime.Name = "tsbUpdateTime";
            this.tsbUpdateTime.Size = new System.Drawing.Size(84, 21);
            this.tsbUpdateTime.Text = "设置上传时间";
            this.tsbUpdateTime.Click += new System.EventHandler(this.TsbUpdateTime_Click);
            // 
            // tsmStartOption
            // 
            this.tsmStartOption.Name = "tsmStartOption";
            this.tsmStartOption.Size = new System.Drawing.Size(180, 22);
            this.tsmStartOption.Text = "设置启用项";
            this.tsmStartOption.Click += new System.EventHandler(this.tsmStartOption_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "码上放心电子监管码自动上传程序";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.退出ToolStripMenuItem,
            this.tsmStartSetUp});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(149, 48);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // tsmStartSetUp
            // 
            this.tsmStartSetUp.Name = "tsmStartSetUp";
            this.tsmStartSetUp.Size = new System.Drawing.Size(148, 22);
            this.tsmStartSetUp.Text = "设置开机启动";
            this.tsmStartSetUp.Click += new System.EventHandler(this.tsmStartSetUp_Click);
            // 
            // tiLog
            // 
            this.tiLog.Enabled = true;
            this.tiLog.Interval = 500;
            this.tiLog.Tick += new System.EventHandler(this.TiLog_Tick);
            // 
            // tiMchk
            // 
            this.tiMchk.Enabled = true;
            this.tiMchk.Interval = 1000;
            this.tiMchk.Tick += new System.EventHandler(this.TiMchk_Tick);
            // 
            // tsmRegister
            // 
            this.tsmRegister.Name = "tsmRegister";
            this.tsmRegister.Size = new System.Drawing.Size(180, 22);
            this.tsmRegister.Text = "注册设置";
            this.tsmRegister.Click += new System.EventHandler(this.tsmRegister_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(913, 479);
            this.Controls.Add(this.lstRunningInfo);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FrmMain";
            this.ShowIcon = false;
            this.Text = "码上放心电子监管码自动上传程序";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Resize += new System.EventHandler(this.FrmMain_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lstRunningInfo;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbStart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbStop;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmStartSetUp;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem tsmGetJgm;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem tsmGetCurEntId;
        private System.Windows.Forms.ToolStripMenuItem tsmGetBusinessEntid;
        private System.Windows.Forms.ToolStripMenuItem tsmGetSomeoneEntId;
        private System.Windows.Forms.ToolStripMenuItem tsmUpdateCur;
        private System.Windows.Forms.Timer tiLog;
        private System.Windows.Forms.ToolStripButton tsbUpdateTime;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbDownLoadTime;
        private System.Windows.Forms.Timer tiMchk;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem tsmGetHaSelf;
        private System.Windows.Forms.ToolStripMenuItem tsmGetHaCompany;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton4;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmStartOption;
        private System.Windows.Forms.ToolStripMenuItem tsmGetAllJgmByDate;
        private System.Windows.Forms.ToolStripMenuItem tsmRegister;
    }
}
