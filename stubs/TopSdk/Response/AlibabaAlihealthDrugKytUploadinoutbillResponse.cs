// Stand-in for the TOP SDK (Top.Api.Response), which no package registry serves: only the members
// this program uses, written for running and testing this program here.
namespace Top.Api.Response
{
    /// <summary>
    /// 上传出入库单据应答
    /// </summary>
    public class AlibabaAlihealthDrugKytUploadinoutbillResponse : TopResponse
    {
        public bool ResponseSuccess { get; set; }
        public string MsgInfo { get; set; }
    }
}
