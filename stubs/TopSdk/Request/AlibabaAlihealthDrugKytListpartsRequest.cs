// Stand-in for the TOP SDK (Top.Api.Request), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using Top.Api.Response;

namespace Top.Api.Request
{
    /// <summary>
    /// alibaba.alihealth.drug.kyt.listparts 往来单位查询
    /// </summary>
    public class AlibabaAlihealthDrugKytListpartsRequest : BaseTopRequest<AlibabaAlihealthDrugKytListpartsResponse>
    {
        /// <summary>
        /// 调用企业 refentid
        /// </summary>
        public string RefEntId { get; set; }
        /// <summary>
        /// 往来单位名称（模糊）
        /// </summary>
        public string EntName { get; set; }
        /// <summary>
        /// 每页条数
        /// </summary>
        public long? PageSize { get; set; }
        /// <summary>
        /// 页码
        /// </summary>
        public long? Page { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public string BeginDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndDate { get; set; }

        public override string GetApiName()
        {
            return "alibaba.alihealth.drug.kyt.listparts";
        }
    }
}
