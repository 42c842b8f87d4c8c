/*
 * Asks a registration server over HTTP whether this machine is registered. The server address
 * comes from the Register section of ini/cb_habit.ini, and the machine name is sent as a query
 * parameter.
 */
using System;
using System.IO;
using System.Net;

namespace WMS.Class
{
    /// <summary>
    /// 注册验证：向注册服务器询问本机是否已注册
    /// </summary>
    public class Register
    {
        /// <summary>
        /// 本机已注册时返回 true；地址为空、连接失败、超时或应答不符均返回 false
        /// </summary>
        public bool GetReg()
        {
            try
            {
                Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));
                string ip = ini.ReadValue("Register", "Ip");
                string port = ini.ReadValue("Register", "Port");
                if (string.IsNullOrWhiteSpace(ip) || string.IsNullOrWhiteSpace(port))
                {
                    return false;
                }
                string url = "http://" + ip + ":" + port + "/register?machine="
                    + Uri.EscapeDataString(Environment.MachineName);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                // Both timeouts are 5000 ms, one for getting the response and one for reading the
                // stream.
                req.Timeout = 5000;
                req.ReadWriteTimeout = 5000;
                // With no proxy, the request goes straight to the server even if a system proxy is
                // configured.
                req.Proxy = null;
                using (HttpWebResponse rsp = (HttpWebResponse)req.GetResponse())
                using (StreamReader sr = new StreamReader(rsp.GetResponseStream()))
                {
                    // 应答正文只有 registered 才算已注册
                    return rsp.StatusCode == HttpStatusCode.OK && sr.ReadToEnd().Trim() == "registered";
                }
            }
            catch
            {
                // Any exception, including the WebException that GetResponse throws for an error
                // status or a timeout, ends as false.
                return false;
            }
        }
    }
}
