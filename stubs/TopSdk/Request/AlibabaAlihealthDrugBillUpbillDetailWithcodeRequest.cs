// Stand-in for the TOP SDK (Top.Api.Request), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using Top.Api.Response;

namespace Top.Api.Request
{
    /// <summary>
    /// alibaba.alihealth.drug.bill.upbill.detail.withcode 待操作出库单明细（含追溯码）
    /// </summary>
    public class AlibabaAlihealthDrugBillUpbillDetailWithcodeRequest : BaseTopRequest<AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse>
    {
        /// <summary>
        /// 调用企业 refentid
        /// </summary>
        public string RefEntId { get; set; }
        /// <summary>
        /// 单据号
        /// </summary>
        public string BillCode { get; set; }
        /// <summary>
        /// 发货企业 refentid
        /// </summary>
        public string FromRefUserId { get; set; }
        /// <summary>
        /// 收货企业 refentid
        /// </summary>
        public string ToRefUserId { get; set; }

        public override string GetApiName()
        {
            return "alibaba.alihealth.drug.bill.upbill.detail.withcode";
        }
    }
}
