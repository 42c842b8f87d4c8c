namespace MsfxPrpgram
{
    partial class FrmOption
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
            this.chkMsfx = new System.Windows.Forms.CheckBox();
            this.chkNorrirex = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboSql = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkMsfx
            // 
            this.chkMsfx.AutoSize = true;
            this.chkMsfx.Location = new System.Drawing.Point(14, 14);
            this.chkMsfx.Name = "chkMsfx";
            this.chkMsfx.Size = new System.Drawing.Size(96, 16);
            this.chkMsfx.TabIndex = 0;
            this.chkMsfx.Text = "启用码上放心";
            this.chkMsfx.UseVisualStyleBackColor = true;
            // 
            // chkNorrirex
            // 
            this.chkNorrirex.AutoSize = true;
            this.chkNorrirex.Location = new System.Drawing.Point(14, 40);
            this.chkNorrirex.Name = "chkNorrirex";
            this.chkNorrirex.Size = new System.Drawing.Size(72, 16);
            this.chkNorrirex.TabIndex = 1;
            this.chkNorrirex.Text = "启用哈药";
            this.chkNorrirex.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "数据库类型";
            // 
            // cboSql
            // 
            this.cboSql.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSql.Items.AddRange(new object[] {
            "SQLServer",
            "Oracle"});
            this.cboSql.Location = new System.Drawing.Point(90, 66);
            this.cboSql.Name = "cboSql";
            this.cboSql.Size = new System.Drawing.Size(140, 20);
            this.cboSql.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(74, 100);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(155, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmOption
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(244, 135);
            this.Controls.Add(this.chkMsfx);
            this.Controls.Add(this.chkNorrirex);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboSql);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOption";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "启用项设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chkMsfx;
        private System.Windows.Forms.CheckBox chkNorrirex;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboSql;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
