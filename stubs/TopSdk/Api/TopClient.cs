// Stand-in for the TOP SDK (Top.Api), which no package registry serves: the client part that the
// program calls, written for running and testing this program here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using LitJson;
using Top.Api.Util;

namespace Top.Api
{
    /// <summary>
    /// 调用开放平台接口的客户端
    /// </summary>
    public interface ITopClient
    {
        /// <summary>
        /// 执行请求，网关错误写在应答的 IsError/ErrMsg 中
        /// </summary>
        T Execute<T>(ITopRequest<T> request) where T : TopResponse;
    }

    /// <summary>
    /// 以表单 POST 调用网关，以 LitJson 解析 JSON 应答
    /// </summary>
    public class DefaultTopClient : ITopClient
    {
        private readonly string serverUrl;
        private readonly string appKey;
        private readonly string appSecret;

        public DefaultTopClient(string serverUrl, string appKey, string appSecret)
        {
            this.serverUrl = serverUrl;
            this.appKey = appKey;
            this.appSecret = appSecret;
        }

        public T Execute<T>(ITopRequest<T> request) where T : TopResponse
        {
            T rsp = Activator.CreateInstance<T>();
            IDictionary<string, string> form = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, string> p in request.GetParameters())
            {
                if (!string.IsNullOrEmpty(p.Value))
                    form[p.Key] = p.Value;
            }
            form["method"] = request.GetApiName();
            form["app_key"] = appKey;
            form["timestamp"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            form["format"] = "json";
            form["v"] = "2.0";
            form["sign_method"] = "md5";
            form["sign"] = TopUtils.SignTopRequest(form, appSecret);
            try
            {
                rsp.Body = Post(TopUtils.BuildQuery(form));
                JsonData root = JsonMapper.ToObject(rsp.Body);
                string key = request.GetApiName().Replace('.', '_') + "_response";
                if (root.ContainsKey("error_response"))
                {
                    JsonData err = root["error_response"];
                    rsp.ErrCode = TopUtils.Text(err, "code");
                    rsp.ErrMsg = TopUtils.Text(err, "msg");
                    rsp.SubErrMsg = TopUtils.Text(err, "sub_msg");
                }
                else if (root.ContainsKey(key))
                {
                    TopUtils.Fill(rsp, root[key]);
                }
                else
                {
                    rsp.ErrCode = "-1";
                    rsp.ErrMsg = "无法识别的应答";
                }
            }
            catch (Exception ex)
            {
                rsp.ErrCode = "-1";
                rsp.ErrMsg = ex.Message;
            }
            return rsp;
        }

        private string Post(string body)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(serverUrl);
            req.Method = "POST";
            req.Timeout = 20000;
            req.ContentType = "application/x-www-form-urlencoded;charset=utf-8";
            byte[] data = Encoding.UTF8.GetBytes(body);
            using (Stream s = req.GetRequestStream())
            {
                s.Write(data, 0, data.Length);
            }
            using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
            using (StreamReader reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
