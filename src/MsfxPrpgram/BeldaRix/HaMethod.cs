/*
 * Wraps the platform's JSON-over-HTTP API and keeps one static login token shared by all
 * instances. Each public method hands a path and a body to Call. Call logs in when there is no
 * token or the credential settings have changed, posts the request, and on status SYS000004 logs
 * in again and retries once. Post serializes the body, sends it with the token header and
 * deserializes the reply. Only status SYS000001 counts as success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using LitJson;

namespace MsfxPrpgram.BeldaRix
{
    /// <summary>
    /// 哈药集团平台接口。UserName、Password、PhoneSn、Url 为静态设置，所有实例共用；
    /// 登录得到的 TOKEN 也是静态的，设置改变或平台答 SYS000004 时重新登录。
    /// 每个方法失败时把原因写入 msg。
    /// </summary>
    public class HaMethod
    {
        /// <summary>
        /// 登陆用户名
        /// </summary>
        public static string UserName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public static string Password { get; set; }
        /// <summary>
        /// 手机串号
        /// </summary>
        public static string PhoneSn { get; set; }
        /// <summary>
        /// 平台地址
        /// </summary>
        public static string Url { get; set; }

        /// <summary>
        /// Shared by all instances and set only by Login after a successful reply.
        /// </summary>
        private static string token;
        /// <summary>
        /// 取得 token 时的设置
        /// </summary>
        private static string tokenFor;

        /// <summary>
        /// 获取自身企业信息
        /// </summary>
        public CompanySelf GetSelf(out string msg)
        {
            var r = Call<CompanySelf>("/corp/self", new Dictionary<string, object>(), out msg);
            return r == null ? null : r.resultData;
        }

        /// <summary>
        /// 获取往来企业个数，失败返回0
        /// </summary>
        public int GetCompanyCount(out string msg)
        {
            var r = Call<corpCountModel>("/corp/count", new Dictionary<string, object>(), out msg);
            // A failed call and a missing result both give 0, so only msg tells failure apart from
            // a count of zero.
            return r == null || r.resultData == null ? 0 : r.resultData.corpCount;
        }

        /// <summary>
        /// 分页获取往来企业，每页100条，page 从1开始
        /// </summary>
        public List<T_NORRIREX_Company> GetCompanies(int page, out string msg)
        {
            var body = new Dictionary<string, object> { { "page", page }, { "pageSize", 100 } };
            var r = Call<List<T_NORRIREX_Company>>("/corp/list", body, out msg);
            // Null means failure; a success with no data gives an empty list.
            return r == null ? null : r.resultData ?? new List<T_NORRIREX_Company>();
        }

        /// <summary>
        /// 上传入库单
        /// </summary>
        public bool UploadRuKu(RuKu model, out string msg)
        {
            // Any success counts as uploaded, and the result data is ignored.
            return Call<string>("/store/in", model, out msg) != null;
        }

        /// <summary>
        /// 上传出库单
        /// </summary>
        public bool UploadChuKu(ChuKu model, out string msg)
        {
            return Call<string>("/store/out", model, out msg) != null;
        }

        /// <summary>
        /// 调用接口：没有 token 先登录；SYS000004 时重新登录并重试一次。成功返回结果，否则 null
        /// </summary>
        private ReturnModel<T> Call<T>(string path, object body, out string msg)
        {
            try
            {
                // Joining all four settings means a change to any one of them, e.g. Url alone,
                // forces a fresh login.
                string key = UserName + "\n" + Password + "\n" + PhoneSn + "\n" + Url;
                if (token == null || tokenFor != key)
                {
                    if (!Login(key, out msg)) return null;
                }
                var r = Post<T>(path, body, token);
                if (r.resultStauts == "SYS000004")
                {
                    if (!Login(key, out msg)) return null;
                    r = Post<T>(path, body, token);
                }
                msg = Describe(r.resultStauts, r.resultDesc);
                // msg is set even on success, so callers see the status text either way.
                return r.resultStauts == "SYS000001" ? r : null;
            }
            catch (Exception ex)
            {
                // Network failures, HTTP error responses and parse errors thrown by Post or Login
                // all end here as a null result.
                msg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 用 UserName、Password、PhoneSn 登录，取得 token
        /// </summary>
        private bool Login(string key, out string msg)
        {
            // Clearing the token first means a failed login leaves no token, so the next call logs
            // in again instead of reusing the old one.
            token = null;
            var body = new Dictionary<string, object>
            {
                { "userName", UserName }, { "password", Password }, { "phoneSn", PhoneSn }
            };
            var r = Post<string>("/login", body, null);
            msg = Describe(r.resultStauts, r.resultDesc);
            if (r.resultStauts != "SYS000001" || string.IsNullOrEmpty(r.resultData)) return false;
            token = r.resultData;
            tokenFor = key;
            return true;
        }

        private static string Describe(string status, string desc)
        {
            string text = PriveLorStatus.GetStatus(status).Trim();
            // Appends the platform's description only when it differs from the status text; a desc
            // equal to that text gives just the text.
            return string.IsNullOrEmpty(desc) || desc == text ? text : text + "：" + desc;
        }

        /// <summary>
        /// POST JSON（UTF-8），token 放在请求头
        /// </summary>
        private static ReturnModel<T> Post<T>(string path, object body, string tokenValue)
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonMapper.ToJson(body));
            // Without TrimEnd, a Url ending in "/" joined with "/login" would give "//login".
            var req = (HttpWebRequest)WebRequest.Create(Url.TrimEnd('/') + path);
            req.Method = "POST";
            req.ContentType = "application/json; charset=utf-8";
            req.Timeout = 30000;
            // Login passes null, so the login request carries no token header.
            if (tokenValue != null) req.Headers["token"] = tokenValue;
            req.ContentLength = data.Length;
            using (Stream s = req.GetRequestStream())
            {
                s.Write(data, 0, data.Length);
            }
            using (var rsp = (HttpWebResponse)req.GetResponse())
            using (var reader = new StreamReader(rsp.GetResponseStream(), Encoding.UTF8))
            {
                return JsonMapper.ToObject<ReturnModel<T>>(reader.ReadToEnd());
            }
        }
    }
}
