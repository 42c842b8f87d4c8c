/*
 * Calls a drug-traceability platform through the Top.Api SDK and passes each result back as a bool
 * or list, with a message in an out string. Most methods of Method build a new DefaultTopClient
 * from the static Url, AppKey and Secret, fill one request, execute it and read the response.
 * These static properties are shared by the whole process and must be set before those calls.
 * RefEntId is sent as the acting enterprise. A transport error (IsError) ends a call early with
 * ErrMsg and false or null; otherwise the result's success flag and message are passed back.
 * GetEntId falls back to GetWlEntId, and UploadRuk turns the bill type name into a code through
 * OrderType.GetOrderType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Top.Api;
using Top.Api.Util;
using LitJson;
using Top.Api.Request;
using Top.Api.Response;
namespace MsfxPrpgram
{
    /// <summary>
    /// Holds no instance state; every call reads the static settings, so all instances act on the
    /// same endpoint, credentials and enterprise.
    /// </summary>
    public class Method
    {
        /// <summary>
        /// 链接
        /// </summary>
        public static string Url { get; set; }
        /// <summary>
        /// AppKey
        /// </summary>
        public static string AppKey { get; set; }
        /// <summary>
        /// AppSecret
        /// </summary>
        public static string Secret { get; set; }
        /// <summary>
        /// 当前企业entid
        /// </summary>
        public static string EntId { get; set; }
        /// <summary>
        /// 当前企业refentid，作为操作方ic
        /// </summary>
        public static string RefEntId { get; set; }

        /// <summary>
        ///  1.1.1健康平台流通企业信息验证【新】
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool GetComInfo(out string msg)
        {
            // This client uses a fixed endpoint and literal key and secret rather than the static
            // Url, AppKey and Secret, so changing those settings does not affect this check.
            ITopClient client = new DefaultTopClient("http://gw.api.taobao.com/router/rest", "YOUR_APP_KEY", "YOUR_APP_SECRET");
            AlibabaAlihealthDrugKytGetbyrefentidRequest req = new AlibabaAlihealthDrugKytGetbyrefentidRequest();
            // Both enterprise ids are fixed literals rather than RefEntId, so the check always
            // concerns the same pair of enterprises.
            req.RefEntId = "300000000000000001";
            req.DestRefEntId = "300000000000000002";
            AlibabaAlihealthDrugKytGetbyrefentidResponse rsp = client.Execute(req);
            // The raw response body is written to the console before the error flag is checked.
            Console.WriteLine(rsp.Body);
            if (rsp.IsError)
            {
                msg = rsp.ErrMsg;
                // Inside this branch IsError is true, so !rsp.IsError always returns false.
                return !rsp.IsError;
            }
            else
            {
                // On a non-error response the message is the result's MsgCode, not its MsgInfo.
                msg = rsp.Result.MsgCode;
                return rsp.Result.ResponseSuccess;
            }
        }          

        /// <summary>
        /// 2.1上传标准订单
        /// </summary>
        /// <param name="model"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool UploadRuk(UploadModel model, out string msg)
        {
            // A new client is created for each upload; nothing is cached between calls.
            ITopClient client = new DefaultTopClient(Url, AppKey, Secret);
            AlibabaAlihealthDrugKytUploadinoutbillRequest req = new AlibabaAlihealthDrugKytUploadinoutbillRequest();

            req.BillCode = model.BillCode;  //订单号
            req.BillTime = model.BillTime;  //订单时间
            // The name is mapped to its numeric code, e.g. "销售出库" becomes 201; an unknown name
            // throws before any request is sent.
            req.BillType = OrderType.GetOrderType(model.BillType); //订单类型
            req.PhysicType = model.PhysicType;  //物理类型
            // The operator is always the configured enterprise, and the certification card code
            // below is the AppKey; neither value comes from the model.
            req.RefUserId = RefEntId; //操作用户refentid
            req.FromUserId = model.FromUserId; //来源企业refentid
            req.ToUserId = model.ToUserId; //去向企业refentid
            req.OperIcCode = AppKey; // 平台认证卡号（医药集团唯一）
            req.OperIcName = model.OperIcName; // 平台认证卡名称
            // The terminal type is always sent as "2", whatever the model holds.
            req.ClientType = "2";  //终端类型
            req.ReturnReasonCode = model.ReturnReasonCode;  //退货原因 2代表用户退货 3代表平台召回
            req.ReturnReasonDes = model.ReturnReasonDes;  //退货描述
            req.CancelReasonCode = model.CancelReasonCode;  //取消原因
            req.CancelReasonDes = model.CancelReasonDes;  //取消描述
            req.ExecuterName = model.ExecuterName;  //发货人
            req.ExecuterCode = model.ExecuterCode;  //执业资格证号
            req.SuperviserName = model.SuperviserName;  //收货人
            req.SuperviserCode = model.SuperviserCode;  //收货人执业编号
            req.WarehouseId = model.WarehouseId; //收货人仓库ID
            req.DrugId = model.DrugId;  //药品编码
            // The codes go out as one comma-separated string, e.g. ["A1","B2"] becomes "A1,B2".
            req.TraceCodes = String.Join(",", model.TraceCodes.ToArray());  //追溯码，最多10000个
            AlibabaAlihealthDrugKytUploadinoutbillResponse rsp = client.Execute(req);
            if (rsp.IsError)
            {
                // The error text gets the literal prefix "rsp.IsError", so callers can tell a
                // transport failure from a platform message.
                msg = "rsp.IsError" + rsp.ErrMsg;
                return !rsp.IsError;
            }
            else
            {
                // This response carries MsgInfo and ResponseSuccess directly, not inside a Result
                // object as the other calls do.
                msg = rsp.MsgInfo;
                return rsp.ResponseSuccess;
            }
        }

        /// <summary>
        /// 1.3.3往来单位信息查询
        /// </summary>
        /// <param name="page"></param>
        /// <param name="name"></param>
        /// <param name="total"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public List<AlibabaAlihealthDrugKytListpartsResponse.PEntParDtoDomain> GetWlList(int page, string name, ref int total, out string msg)
        {
            // Returns null both on a transport error and when the platform reports no success, so
            // null alone does not say which happened.
            ITopClient client = new DefaultTopClient(Url, AppKey, Secret);
            AlibabaAlihealthDrugKytListpartsRequest req = new AlibabaAlihealthDrugKytListpartsRequest();
            req.RefEntId = RefEntId;
            // The name is passed to the platform as a filter on partner enterprises of RefEntId.
            req.EntName = name;
            // Pages are always 20 rows, so page 3 asks for rows 41 to 60.
            req.PageSize = 20;
            req.Page = page;
            AlibabaAlihealthDrugKytListpartsResponse rsp = client.Execute(req);
            if (rsp.IsError)
            {
                msg = rsp.ErrMsg;                
                return null;
            }
            else
            {
                msg = rsp.Result.MsgInfo;
                if (rsp.Result.ResponseSuccess)
                {
                    // total is written only on success; on any null return the caller's value is
                    // left as it was.
                    total = (int)rsp.Result.Model.TotalNum;
                    return rsp.Result.Model.ResultList;
                }
                else
                    return null;


            }


        }

        /// <summary>
        /// 5.2.2 待操作出库单明细查询(供应商与客户)
        /// </summary>
        /// <param name="fromRefEntId"></param>
        /// <param name="billCode"></param>
        /// <param name="result"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool GetShangYou(string fromRefEntId,string billCode, ref  AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain result, out string msg)
        {

            // Requests the code-level detail of bill billCode sent from fromRefEntId to this
            // enterprise, which is always the receiver.
            ITopClient client = new DefaultTopClient(Url, AppKey, Secret);
            AlibabaAlihealthDrugBillUpbillDetailWithcodeRequest req = new AlibabaAlihealthDrugBillUpbillDetailWithcodeRequest();
            req.RefEntId = RefEntId;
            req.BillCode = billCode;
            req.FromRefUserId = fromRefEntId;
            req.ToRefUserId = RefEntId;
            AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse rsp = client.Execute(req);
            if (rsp.IsError)
            {
                msg = rsp.ErrMsg;
                return !rsp.IsError;
            }
            else
            {
                // result is overwritten only when Success is true; otherwise the caller's object
                // stays untouched.
                if (rsp.Result.Success)
                {
                    result = rsp.Result.Model;

                }
                // Code and info are joined with no separator, e.g. code "E01" and info "not found"
                // give "E01not found".
                msg = rsp.Result.MsgCode + rsp.Result.MsgInfo;
                // This response is judged by Success, while the other queries use ResponseSuccess.
                return rsp.Result.Success;
            }
        }

        /// <summary>
        /// 按日期查询出库
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="pageIndex"></param>
        /// <param name="list"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool GetShangYouByDate(string start, string end, int pageIndex, ref  AlibabaAlihealthDrugKytListupoutResponse.PageInfoDtoDomain list, out string msg)
        {
            ITopClient client = new DefaultTopClient(Url, AppKey, Secret);
            AlibabaAlihealthDrugKytListupoutRequest req = new AlibabaAlihealthDrugKytListupoutRequest();
            req.RefEntId = RefEntId;
            req.BeginDate = start;
            req.EndDate = end;
            // Pages hold 200 rows, so page 2 returns rows 201 to 400 of the date range.
            req.PageSize = 200;
            req.Page = pageIndex;
            AlibabaAlihealthDrugKytListupoutResponse rsp = client.Execute(req);
            if (rsp.IsError)
            {
                msg = rsp.ErrMsg;
                return !rsp.IsError;
            }
            else
            {
                if (rsp.Result.ResponseSuccess)
                    list = rsp.Result.Model;

                msg = rsp.Result.MsgInfo;
                return rsp.Result.ResponseSuccess;
            }
        }

        /// <summary>
        /// Looks up an enterprise's ids by name; if the registry lookup does not succeed, it
        /// searches the partner list instead and returns that search's result.
        /// </summary>
        public bool GetEntId(string entName, ref string entId, ref string refEntId, out string msg)
        {
            ITopClient client = new DefaultTopClient(Url, AppKey, Secret);
            AlibabaAlihealthDrugKytGetentinfoRequest req = new AlibabaAlihealthDrugKytGetentinfoRequest();
            req.EntName = entName;
            AlibabaAlihealthDrugKytGetentinfoResponse rsp = client.Execute(req);
            if (rsp.IsError)
            {
                msg = rsp.ErrMsg;
                return !rsp.IsError;
            }
            else
            {
                bool rslt = rsp.Result.ResponseSuccess;
                msg = "";
                // msg starts empty so the fallback's message can be appended to the registry
                // message, e.g. both texts end up joined in one string.
                msg += rsp.Result.MsgInfo;
                if (rslt)
                {
                    entId = rsp.Result.Model.EntId;
                    refEntId = rsp.Result.Model.RefEntId;
                }
                else
                {
                    string mg;
                    // Only reached when the registry call answered without success; a transport
                    // error returns false earlier without trying the fallback.
                    rslt = GetWlEntId(entName, ref entId, ref refEntId, out mg);
                    msg += mg;

                }




                return rslt;
            }



        }

        /// <summary>
        /// 往来单位（防止注册信息不全）
        /// </summary>
        /// <param name="entName"></param>
        /// <param name="entId"></param>
        /// <param name="refEntId"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool GetWlEntId( string entName, ref string entId, ref string refEntId, out string msg)
        {
            // Searches the first 20 partners of RefEntId that match the name within a fixed start
            // time and now, so a partner outside that first page is not found.
            ITopClient client = new DefaultTopClient(Url, AppKey, Secret);
            AlibabaAlihealthDrugKytListpartsRequest req = new AlibabaAlihealthDrugKytListpartsRequest();
            req.RefEntId = RefEntId;
            req.PageSize =20;
            req.EntName = entName;
            req.Page = 1;
            req.BeginDate = "2018-12-26 13:55:00";
            // The end of the range is the local time of the call, formatted to the second.
            req.EndDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            AlibabaAlihealthDrugKytListpartsResponse rsp = client.Execute(req);
            if (rsp.IsError)
            {
                msg = rsp.ErrMsg;
                return !rsp.IsError;
            }
            else
            {
                if (rsp.Result.ResponseSuccess)
                {
                    // A zero total, or no partner with exactly this name, returns false with a
                    // fixed message asking for the partner to be maintained.
                    if (rsp.Result.Model.TotalNum > 0 &&
                        rsp.Result.Model.ResultList.Exists(en => en.PartnerName == entName))
                    {
                        // Copies the ids of the first partner whose name equals entName exactly;
                        // the Exists check above guarantees one is found.
                        foreach(var en in rsp.Result.Model.ResultList)
                        {
                            // Only an exact, case-sensitive name match copies the ids.
                            if (en.PartnerName != entName)
                                continue;
                            entId = en.PartnerEntId;
                            refEntId = en.RefEntId;
                            break;
                        }
                       
                    }
                    else
                    {
                        msg = "缺少往来单位，请维护";
                        return false;
                    }
                }
                   




                // Reached after a match or when the platform reports no success; in both cases the
                // platform's MsgInfo and flag are returned, and after a match ref values already
                // hold the found ids.
                msg = rsp.Result.MsgInfo;
                return rsp.Result.ResponseSuccess;
            }
        }
    }

    /// <summary>
    /// 上传订单
    /// </summary>
    public class UploadModel
    {
        /// <summary>
        /// 订单类型（流通企业必须按照规定上传指定数据）
        ///采购入库:102
        ///销售出库:201
        //退货入库:103
        //退货出库:202
        //供应入库:107
        //供应出库:209
        //销毁出库:205
        //抽检出库:206
        /// </summary>
        public string  BillType { get; set; }
        /// <summary>
        /// 物理订单类型//1:正品
        //2:赠品
        //3:不合格品
        /// </summary>
        public int PhysicType { get; set; }
        /// <summary>
        /// 来源企业refentid
        /// </summary>
        public string FromUserId { get; set; }
        /// <summary>
        /// 去向企业refentid
        /// </summary>
        public string ToUserId { get; set; }
        /// <summary>
        /// 平台认证卡名称
        /// </summary>
        public string OperIcName { get; set; }
        /// <summary>
        /// 采购订单ID（唯一）
        /// </summary>
        public string BillCode { get; set; }
        /// <summary>
        /// 采购订单的生成时间/付款时间
        /// </summary>
        public DateTime BillTime { get; set; }
        /// <summary>
        /// 最多1万个去掉主链接的追踪码
        /// </summary>
        public List<string> TraceCodes { get; set; }
        /// <summary>
        /// 退货码
        //1: 正常退换货
        //2: 用户退货
        //3: 平台召回
        /// </summary>
        public string ReturnReasonCode { get; set; }
        /// <summary>
        /// (ReturnReasonCode=1或2) 退货原因
        /// </summary>
        public string ReturnReasonDes { get; set; }
        /// <summary>
        /// 撤销原因
        /// </summary>
        public string CancelReasonCode { get; set; }
        /// <summary>
        /// 撤销原因描述
        /// </summary>
        public string CancelReasonDes { get; set; }
        /// <summary>
        /// 收退发货人姓名
        /// </summary>
        public string ExecuterName { get; set; }
        /// <summary>
        /// 执业资格证号
        /// </summary>
        public string ExecuterCode { get; set; }
        /// <summary>
        /// 客户收发货人姓名
        /// </summary>
        public string SuperviserName { get; set; }
        /// <summary>
        /// 客户收发货人执业编号
        /// </summary>
        public string SuperviserCode { get; set; }
        /// <summary>
        /// 客户收发货人所在仓库ID
        /// </summary>
        public string WarehouseId { get; set; }
        /// <summary>
        /// 药品编码
        /// </summary>
        public string DrugId { get; set; }

    }
    /// <summary>
    /// 转换订单类型
    /// </summary>
    public class OrderType
    {
        /// <summary>
        /// Builds the name-to-code table anew on each call and returns the code for typ, e.g.
        /// "退货出库" gives 202. Any lookup failure, such as an unknown or null name, is rethrown as an
        /// exception with a fixed message and the original as inner exception.
        /// </summary>
        public static long GetOrderType(string typ)
        {
            try
            {
                Dictionary<string, long> dic = new Dictionary<string, long>();
                dic.Add("采购入库", 102);
                dic.Add("退货入库", 103);
                dic.Add("供应入库", 107);
                dic.Add("销售出库", 201);
                dic.Add("退货出库", 202);
                dic.Add("销毁出库", 205);
                dic.Add("抽检出库", 206);
                dic.Add("供应出库", 209);
                return dic[typ];
            }
            catch(Exception ex)
            {
                throw new Exception("订单类型转换失败！", ex);
            }
        }
    }
}
