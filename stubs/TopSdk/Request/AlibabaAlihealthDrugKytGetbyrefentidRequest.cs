// Stand-in for the TOP SDK (Top.Api.Request), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using Top.Api.Response;

namespace Top.Api.Request
{
    /// <summary>
    /// alibaba.alihealth.drug.kyt.getbyrefentid 流通企业信息验证
    /// </summary>
    public class AlibabaAlihealthDrugKytGetbyrefentidRequest : BaseTopRequest<AlibabaAlihealthDrugKytGetbyrefentidResponse>
    {
        /// <summary>
        /// 调用企业 refentid
        /// </summary>
        public string RefEntId { get; set; }
        /// <summary>
        /// 被验证企业 refentid
        /// </summary>
        public string DestRefEntId { get; set; }

        public override string GetApiName()
        {
            return "alibaba.alihealth.drug.kyt.getbyrefentid";
        }
    }
}
