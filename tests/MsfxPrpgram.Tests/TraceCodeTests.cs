/*
 * Runs the trace-code client Method against the gateway named in the ini "setting" section:
 * resolving company ids by name, uploading sales bills, and reading bills back by code or date
 * range. Load copies the ini values into Method's static fields both before and after each test,
 * because several tests overwrite the secret, the URL or the reference id. The three id constants
 * are the platform user ids that appear as sender and receiver in bills and in the expected
 * results. Trace codes come from FreshCode and bill codes come from a Guid, so each run uploads
 * data the platform has not seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Top.Api.Response;
using WMS.Class;
using Xunit;

namespace MsfxPrpgram.Tests
{
    /// <summary>
    /// Method（HealthApi.cs）对追溯码网关替身的调用
    /// </summary>
    [Collection("standins")]
    public class TraceCodeTests : IDisposable
    {
        private const string Own = "3000000000000001";
        private const string Supplier = "3000000000000002";
        private const string Customer = "3000000000000003";
        private readonly Method server = new Method();

        public TraceCodeTests()
        {
            Load();
        }

        /// <summary>
        /// 测试改动过的静态设置还原为 ini 中的值
        /// </summary>
        public void Dispose()
        {
            // xUnit calls Dispose after each test, so a changed secret, URL or RefEntId never
            // carries over into the next test.
            Load();
        }

        private static void Load()
        {
            Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));
            Method.AppKey = ini.ReadValue("setting", "appkey");
            Method.Secret = ini.ReadValue("setting", "secret");
            Method.Url = ini.ReadValue("setting", "url");
            Method.RefEntId = ini.ReadValue("setting", "refentid");
            Method.EntId = ini.ReadValue("setting", "entid");
        }

        /// <summary>
        /// 本次运行独有的 20 位追溯码
        /// </summary>
        private static string FreshCode(int n)
        {
            // Takes ticks plus n modulo 10^18 and pads it to 18 digits, then adds the two-digit
            // prefix, giving 20 characters: a sum of 123 gives "84000000000000000123". The offset
            // n keeps codes apart when two are made within the same tick.
            return "84" + ((DateTime.Now.Ticks + n) % 1000000000000000000L).ToString("D18");
        }

        /// <summary>
        /// Builds a sales bill from Own to Customer; the BillType text must be one that UploadRuk
        /// can convert to a platform type.
        /// </summary>
        private static UploadModel Sale(string billCode, params string[] codes)
        {
            return new UploadModel
            {
                BillCode = billCode,
                BillTime = new DateTime(2026, 12, 11, 8, 0, 0),
                BillType = "销售出库",
                PhysicType = 1,
                FromUserId = Own,
                ToUserId = Customer,
                OperIcName = "测试医药有限公司",
                DrugId = "D0001",
                TraceCodes = codes.ToList()
            };
        }

        [Fact]
        public void GetEntId_FindsCompanyElseFallsBackToPartners()
        {
            string entId = "", refEntId = "";
            Assert.True(server.GetEntId("华北制药股份有限公司", ref entId, ref refEntId, out string msg));
            Assert.Equal("1000000000000002", entId);
            Assert.Equal(Supplier, refEntId);

            // Clears the ref values first, so the next assertions see only what the second lookup
            // writes.
            entId = refEntId = "";
            // The name is not found, but the call still succeeds with partner ids and reports the
            // miss in msg.
            Assert.True(server.GetEntId("康复诊所", ref entId, ref refEntId, out msg));
            Assert.Equal("1000000000000004", entId);
            Assert.Equal("3000000000000004", refEntId);
            Assert.Contains("未找到企业", msg);
        }

        [Fact]
        public void GetWlEntId_CopiesIdsOnlyOnExactName()
        {
            // The "keep" values show that failed lookups leave both ref ids untouched; a partial
            // name does not match.
            string entId = "keep", refEntId = "keep";
            Assert.False(server.GetWlEntId("康复", ref entId, ref refEntId, out string msg));
            Assert.Equal("缺少往来单位，请维护", msg);
            Assert.Equal("keep", entId);
            Assert.Equal("keep", refEntId);

            Assert.True(server.GetWlEntId("仁和大药房", ref entId, ref refEntId, out msg));
            Assert.Equal("1000000000000003", entId);
            Assert.Equal(Customer, refEntId);

            Assert.False(server.GetWlEntId("不存在的单位", ref entId, ref refEntId, out msg));
            Assert.Equal("缺少往来单位，请维护", msg);
        }

        [Fact]
        public void UploadRuk_StoresBillThatReceiverGetsByDrugAndBatch()
        {
            string billCode = "XS" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string fresh = FreshCode(0);
            Assert.True(server.UploadRuk(Sale(billCode, fresh, "81000000000000000001"), out string msg), msg);

            // Switching RefEntId to the customer makes the detail query as the bill's receiver.
            Method.RefEntId = Customer;
            var detail = new AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain();
            Assert.True(server.GetShangYou(Own, billCode, ref detail, out msg), msg);
            // ToDictionary throws on a repeated batch, and Single throws unless each batch holds
            // exactly one code; the fresh code is expected under an empty batch.
            var byBatch = detail.DrugInfosDtoList.ToDictionary(d => d.ProduceBatchNo, d => d.CodeInfoListDtoList.Single().Code);
            Assert.Equal(fresh, byBatch[""]);
            Assert.Equal("81000000000000000001", byBatch["B2611"]);
        }

        [Fact]
        public void UploadRuk_UnknownBillTypeThrowsBeforeAnyRequest()
        {
            // Nothing is expected to listen on port 1, so reaching this request would fail with a
            // network error rather than the expected exception, which proves the type is converted
            // first.
            Method.Url = "http://127.0.0.1:1/router/rest";
            UploadModel model = Sale("XS-UNKNOWN-TYPE", FreshCode(0));
            model.BillType = "调拨出库";
            // Assert.Throws demands exactly Exception, not a subclass; the KeyNotFoundException
            // inside points to a failed table lookup of the bill type.
            Exception ex = Assert.Throws<Exception>(() => server.UploadRuk(model, out string msg));
            Assert.Equal("订单类型转换失败！", ex.Message);
            Assert.IsType<KeyNotFoundException>(ex.InnerException);
        }

        [Fact]
        public void GetShangYouByDate_PagesBillsAddressedToCompanyWithinDates()
        {
            var page = new AlibabaAlihealthDrugKytListupoutResponse.PageInfoDtoDomain();
            Assert.True(server.GetShangYouByDate("2026-12-01", "2026-12-05", 1, ref page, out string msg), msg);
            Assert.Equal(2, page.TotalNum);
            Assert.Equal(new[] { "CK20261201001", "CK20261205002" }, page.ResultList.Select(b => b.BillCode));
            Assert.All(page.ResultList, b => Assert.Equal(Supplier, b.FromRefUserId));

            // Page 2 is empty but still reports the total of 2, and moving the start date later
            // drops the first bill.
            Assert.True(server.GetShangYouByDate("2026-12-01", "2026-12-05", 2, ref page, out msg), msg);
            Assert.Equal(2, page.TotalNum);
            Assert.Empty(page.ResultList);

            Assert.True(server.GetShangYouByDate("2026-12-02", "2026-12-05", 1, ref page, out msg), msg);
            Assert.Equal("CK20261205002", page.ResultList.Single().BillCode);
        }

        [Fact]
        public void GetShangYou_UnknownBillGivesFalseAndPlatformMessage()
        {
            var detail = new AlibabaAlihealthDrugBillUpbillDetailWithcodeResponse.BillUpOutDetailDtoDomain();
            var before = detail;
            Assert.False(server.GetShangYou(Supplier, "CK-NO-SUCH-BILL", ref detail, out string msg));
            Assert.Equal("BILL_NOT_FOUND单据不存在:CK-NO-SUCH-BILL", msg);
            // On failure the ref argument is still the same object, so the caller's detail is not
            // replaced.
            Assert.Same(before, detail);
        }

        [Fact]
        public void UploadRuk_RejectedBillGivesFalseAndPlatformMessage()
        {
            UploadModel model = Sale("XS" + Guid.NewGuid().ToString("N").Substring(0, 12), FreshCode(1));
            model.ToUserId = "3999999999999999";
            Assert.False(server.UploadRuk(model, out string msg));
            Assert.Equal("企业不存在:3999999999999999", msg);

            model.ToUserId = Customer;
            model.TraceCodes = new List<string>();
            Assert.False(server.UploadRuk(model, out msg));
            Assert.Equal("追溯码不能为空", msg);
        }

        [Fact]
        public void WrongSecret_GivesFalseAndGatewayMessage()
        {
            Method.Secret = "wrong";
            string entId = "", refEntId = "";
            Assert.False(server.GetEntId("仁和大药房", ref entId, ref refEntId, out string msg));
            Assert.Equal("Invalid signature", msg);
            Assert.False(server.UploadRuk(Sale("XS-WRONG-SECRET", FreshCode(2)), out msg));
            // UploadRuk reports the same gateway error as GetEntId, but with a "rsp.IsError"
            // prefix.
            Assert.Equal("rsp.IsErrorInvalid signature", msg);
        }

        [Fact]
        public void GetComInfo_SendsItsFixedCheckAndGivesTheGatewayError()
        {
            // DefaultWebProxy applies to the whole process, so the current one is saved and
            // restored in finally. GetLeftPart(Authority) keeps only the scheme, host and port of
            // the URL.
            IWebProxy direct = WebRequest.DefaultWebProxy;
            // The check's fixed gateway address reaches the stand-in named in the settings through a proxy.
            WebRequest.DefaultWebProxy = new WebProxy(new Uri(Method.Url).GetLeftPart(UriPartial.Authority));
            try
            {
                Assert.False(server.GetComInfo(out string msg));
                Assert.Equal("Invalid app Key", msg);
            }
            finally
            {
                WebRequest.DefaultWebProxy = direct;
            }
        }
    }
}
