// Stand-in for the TOP SDK (Top.Api.Request), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
using System;
using Top.Api.Response;

namespace Top.Api.Request
{
    /// <summary>
    /// alibaba.alihealth.drug.kyt.uploadinoutbill 上传出入库单据
    /// </summary>
    public class AlibabaAlihealthDrugKytUploadinoutbillRequest : BaseTopRequest<AlibabaAlihealthDrugKytUploadinoutbillResponse>
    {
        public string BillCode { get; set; }
        public DateTime? BillTime { get; set; }
        public long? BillType { get; set; }
        public long? PhysicType { get; set; }
        public string RefUserId { get; set; }
        public string FromUserId { get; set; }
        public string ToUserId { get; set; }
        public string OperIcCode { get; set; }
        public string OperIcName { get; set; }
        public string ClientType { get; set; }
        public string ReturnReasonCode { get; set; }
        public string ReturnReasonDes { get; set; }
        public string CancelReasonCode { get; set; }
        public string CancelReasonDes { get; set; }
        public string ExecuterName { get; set; }
        public string ExecuterCode { get; set; }
        public string SuperviserName { get; set; }
        public string SuperviserCode { get; set; }
        public string WarehouseId { get; set; }
        public string DrugId { get; set; }
        /// <summary>
        /// 追溯码，逗号分隔
        /// </summary>
        public string TraceCodes { get; set; }

        public override string GetApiName()
        {
            return "alibaba.alihealth.drug.kyt.uploadinoutbill";
        }
    }
}
