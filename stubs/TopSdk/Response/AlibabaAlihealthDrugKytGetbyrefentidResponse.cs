// Stand-in for the TOP SDK (Top.Api.Response), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
namespace Top.Api.Response
{
    /// <summary>
    /// 流通企业信息验证应答
    /// </summary>
    public class AlibabaAlihealthDrugKytGetbyrefentidResponse : TopResponse
    {
        public ResultModelDomain Result { get; set; }

        public class ResultModelDomain
        {
            public string MsgCode { get; set; }
            public bool ResponseSuccess { get; set; }
        }
    }
}
