// Stand-in for the TOP SDK (Top.Api.Response), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using System.Collections.Generic;

namespace Top.Api.Response
{
    /// <summary>
    /// 往来单位查询应答
    /// </summary>
    public class AlibabaAlihealthDrugKytListpartsResponse : TopResponse
    {
        public ResultModelDomain Result { get; set; }

        public class ResultModelDomain
        {
            public bool ResponseSuccess { get; set; }
            public string MsgInfo { get; set; }
            public PageInfoDtoDomain Model { get; set; }
        }

        public class PageInfoDtoDomain
        {
            public long TotalNum { get; set; }
            public List<PEntParDtoDomain> ResultList { get; set; }
        }

        /// <summary>
        /// 往来单位
        /// </summary>
        public class PEntParDtoDomain
        {
            public string PartnerName { get; set; }
            public string PartnerEntId { get; set; }
            public string RefEntId { get; set; }
        }
    }
}
