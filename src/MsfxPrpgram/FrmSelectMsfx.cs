/*
 * Pages through the partner list returned by GetWlList, filtered by the entered name, and lets the
 * user pick one row. After the dialog closes with OK, the picked IDs are available through EntId
 * and RefEntId. LoadPage is the one place that fetches data, fills the grid and updates page, list
 * and total. The navigation buttons move only within the range that total allows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Top.Api.Response;

namespace MsfxPrpgram
{
    /// <summary>
    /// 从码上放心往来单位中选择单位
    /// </summary>
    public partial class FrmSelectMsfx : Form
    {
        /// <summary>
        /// 当前页的往来单位
        /// </summary>
        private List<AlibabaAlihealthDrugKytListpartsResponse.PEntParDtoDomain> list;
        private int page = 1;
        private int total = 0;

        public FrmSelectMsfx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 查询的单位名称
        /// </summary>
        public string EntName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        /// <summary>
        /// 选中单位的企业ID
        /// </summary>
        public string EntId { get; private set; }

        /// <summary>
        /// 选中单位的关联ID
        /// </summary>
        public string RefEntId { get; private set; }

        /// <summary>
        /// 查询一页（每页20条）
        /// </summary>
        private void LoadPage(int p)
        {
            // total is passed by ref and updated by the call; on failure, page, list and the grid
            // keep their previous contents.
            var result = new Method().GetWlList(p, txtName.Text.Trim(), ref total, out string msg);
            if (result == null)
            {
                MessageBox.Show(msg);
                return;
            }
            page = p;
            list = result;
            dgvList.Rows.Clear();
            foreach (var en in list)
            {
                dgvList.Rows.Add(en.PartnerName, en.PartnerEntId, en.RefEntId);
            }
            // The page count rounds up at 20 per page, e.g. total 41 gives (41+19)/20 = 3 pages.
            lblPage.Text = $"第{page}页 共{(total + 19) / 20}页 {total}条";
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            LoadPage(1);
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            if (list != null && page > 1)
            {
                LoadPage(page - 1);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // With page 2 and total 41, 40 < 41 allows page 3; with total 40, paging stops.
            if (list != null && page * 20 < total)
            {
                LoadPage(page + 1);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (dgvList.CurrentRow == null)
            {
                MessageBox.Show("请选择单位");
                return;
            }
            var en = list[dgvList.CurrentRow.Index];
            EntId = en.PartnerEntId;
            RefEntId = en.RefEntId;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void dgvList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header double-click, which must not confirm a selection.
            if (e.RowIndex >= 0)
            {
                btnOk_Click(sender, e);
            }
        }
    }
}
