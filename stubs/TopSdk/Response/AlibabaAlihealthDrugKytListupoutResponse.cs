// Stand-in for the TOP SDK (Top.Api.Response), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using System.Collections.Generic;

namespace Top.Api.Response
{
    /// <summary>
    /// 按日期查询上游出库单应答
    /// </summary>
    public class AlibabaAlihealthDrugKytListupoutResponse : TopResponse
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
            public List<BillUpOutDetailDoDomain> ResultList { get; set; }
        }

        /// <summary>
        /// 出库单
        /// </summary>
        public class BillUpOutDetailDoDomain
        {
            public string BillCode { get; set; }
            public string FromRefUserId { get; set; }
        }
    }
}
