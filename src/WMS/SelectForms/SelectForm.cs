/*
 * Shows a DataTable in a read-only grid and lets the user pick one row, either with OK or by
 * double-clicking it. The WMSID《0 column of the picked row goes into the static WMSID, which the
 * caller reads after DialogResult.OK.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SelectForms
{
    /// <summary>
    /// 列表选择窗体
    /// </summary>
    public partial class SelectForm : Form
    {
        /// <summary>
        /// 选中行的 WMSID《0
        /// </summary>
        public static int WMSID;

        public SelectForm(DataTable dt)
        {
            InitializeComponent();
            WMS.PubMethods.DoDataGridView(dt, ref dgvList);
            // With AutoGenerateColumns off, binding the table adds no columns, so only columns
            // already on the grid are shown.
            dgvList.AutoGenerateColumns = false;
            dgvList.DataSource = dt;
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        public void SetForm(string title)
        {
            this.Text = title;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow == null)
            {
                MessageBox.Show("请选择一行");
                return;
            }
            DataRowView row = (DataRowView)dgvList.CurrentRow.DataBoundItem;
            // This throws if the table lacks a WMSID《0 column or the value is not convertible to
            // int. Because WMSID is static, it keeps the last pick across instances and is left
            // unchanged after Cancel.
            WMSID = Convert.ToInt32(row["WMSID《0"]);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the header gives RowIndex -1 and is ignored.
            if (e.RowIndex >= 0)
            {
                btnOk_Click(sender, e);
            }
        }
    }
}
