// Stand-in for the TOP SDK (Top.Api.Response), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using System.Collections.Generic;

namespace Top.Api.Response
{
    /// <summary>
    /// 待操作出库单明细（含追溯码）应答
    /// </summary>
    public class AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse : TopResponse
    {
        public ResultModelDomain Result { get; set; }

        public class ResultModelDomain
        {
            public bool Success { get; set; }
            public string MsgCode { get; set; }
            public string MsgInfo { get; set; }
            public BillUpOutDetailDtoDomain Model { get; set; }
        }

        /// <summary>
        /// 出库单明细
        /// </summary>
        public class BillUpOutDetailDtoDomain
        {
            public List<DrugInfosDtoDomain> DrugInfosDtoList { get; set; }
        }

        /// <summary>
        /// 药品与批次
        /// </summary>
        public class DrugInfosDtoDomain
        {
            public string ProduceBatchNo { get; set; }
            public List<CodeInfoListDtoDomain> CodeInfoListDtoList { get; set; }
        }

        /// <summary>
        /// 追溯码
        /// </summary>
        public class CodeInfoListDtoDomain
        {
            public string Code { get; set; }
        }
    }
}
