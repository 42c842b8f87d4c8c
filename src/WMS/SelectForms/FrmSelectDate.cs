/*
 * Dialog for picking a date range. After it closes with OK, the caller reads Start and End as
 * text.
 */
using System.Windows.Forms;

namespace SelectForms
{
    /// <summary>
    /// 选择日期范围
    /// </summary>
    public partial class FrmSelectDate : Form
    {
        public FrmSelectDate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 开始日期 yyyy-MM-dd
        /// </summary>
        public string Start
        {
            // Formats the picker's value as year-month-day and drops the time of day. The designer
            // sets no value, so the picker opens on the current date.
            get { return dtpStart.Value.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// 结束日期 yyyy-MM-dd
        /// </summary>
        public string End
        {
            get { return dtpEnd.Value.ToString("yyyy-MM-dd"); }
        }
    }
}
