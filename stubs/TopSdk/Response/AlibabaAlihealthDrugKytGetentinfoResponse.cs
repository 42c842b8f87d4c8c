// Stand-in for the TOP SDK (Top.Api.Response), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
namespace Top.Api.Response
{
    /// <summary>
    /// 按企业名称查询企业编号应答
    /// </summary>
    public class AlibabaAlihealthDrugKytGetentinfoResponse : TopResponse
    {
        public ResultModelDomain Result { get; set; }

        public class ResultModelDomain
        {
            public bool ResponseSuccess { get; set; }
            public string MsgInfo { get; set; }
            public PUserEntInfoDtoDomain Model { get; set; }
        }

        public class PUserEntInfoDtoDomain
        {
            public string EntId { get; set; }
            public string RefEntId { get; set; }
        }
    }
}
