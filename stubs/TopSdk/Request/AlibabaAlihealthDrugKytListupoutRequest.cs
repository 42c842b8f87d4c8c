// Stand-in for the TOP SDK (Top.Api.Request), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using Top.Api.Response;

namespace Top.Api.Request
{
    /// <summary>
    /// alibaba.alihealth.drug.kyt.listupout 按日期查询发往本企业的上游出库单
    /// </summary>
    public class AlibabaAlihealthDrugKytListupoutRequest : BaseTopRequest<AlibabaAlihealthDrugKytListupoutResponse>
    {
        /// <summary>
        /// 收货企业 refentid
        /// </summary>
        public string RefEntId { get; set; }
        /// <summary>
        /// 开始日期 yyyy-MM-dd
        /// </summary>
        public string BeginDate { get; set; }
        /// <summary>
        /// 结束日期 yyyy-MM-dd
        /// </summary>
        public string EndDate { get; set; }
        /// <summary>
        /// 每页条数
        /// </summary>
        public long? PageSize { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public long? Page { get; set; }

        public override string GetApiName()
        {
            return "alibaba.alihealth.drug.kyt.listupout";
        }
    }
}
