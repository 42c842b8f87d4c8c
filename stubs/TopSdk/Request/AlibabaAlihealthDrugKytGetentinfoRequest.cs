// Stand-in for the TOP SDK (Top.Api.Request), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using Top.Api.Response;

namespace Top.Api.Request
{
    /// <summary>
    /// alibaba.alihealth.drug.kyt.getentinfo 按企业名称查询企业编号
    /// </summary>
    public class AlibabaAlihealthDrugKytGetentinfoRequest : BaseTopRequest<AlibabaAlihealthDrugKytGetentinfoResponse>
    {
        /// <summary>
        /// 企业名称（全称）
        /// </summary>
        public string EntName { get; set; }

        public override string GetApiName()
        {
            return "alibaba.alihealth.drug.kyt.getentinfo";
        }
    }
}
