// Stand-in for the TOP SDK (Top.Api.Util), which no package registry serves: the client's helper
// (signing, form encoding, JSON-to-object mapping), written for running and testing this program here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace Top.Api.Util
{
    /// <summary>
    /// 客户端工具：签名、表单、JSON 映射
    /// </summary>
    public static class TopUtils
    {
        /// <summary>
        /// md5 签名：secret + 按名称排序的 名称值 串联 + secret，取大写十六进制
        /// </summary>
        public static string SignTopRequest(IDictionary<string, string> parameters, string secret)
        {
            List<string> keys = new List<string>(parameters.Keys);
            keys.Sort(StringComparer.Ordinal);
            StringBuilder sb = new StringBuilder(secret);
            foreach (string key in keys)
            {
                if (key != "sign" && !string.IsNullOrEmpty(parameters[key]))
                    sb.Append(key).Append(parameters[key]);
            }
            sb.Append(secret);
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
                StringBuilder hex = new StringBuilder();
                foreach (byte b in hash)
                    hex.Append(b.ToString("X2"));
                return hex.ToString();
            }
        }

        /// <summary>
        /// UTF-8 表单编码
        /// </summary>
        public static string BuildQuery(IDictionary<string, string> parameters)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> p in parameters)
            {
                if (sb.Length > 0)
                    sb.Append('&');
                sb.Append(Uri.EscapeDataString(p.Key)).Append('=').Append(Uri.EscapeDataString(p.Value));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 帕斯卡名称转下划线名称，如 RefEntId → ref_ent_id
        /// </summary>
        public static string ToSnake(string name)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (char.IsUpper(name[i]) && i > 0)
                    sb.Append('_');
                sb.Append(char.ToLowerInvariant(name[i]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 请求对象的非空属性 → 业务参数
        /// </summary>
        public static IDictionary<string, string> ToParameters(object request)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (PropertyInfo p in request.GetType().GetProperties())
            {
                object v = p.GetValue(request, null);
                if (v == null)
                    continue;
                dic[ToSnake(p.Name)] = v is DateTime
                    ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss")
                    : Convert.ToString(v, CultureInfo.InvariantCulture);
            }
            return dic;
        }

        /// <summary>
        /// 对象中某键的文本，无则 null
        /// </summary>
        public static string Text(JsonData obj, string key)
        {
            return obj.IsObject && obj.ContainsKey(key) && obj[key] != null ? obj[key].ToString() : null;
        }

        /// <summary>
        /// 按下划线键名把 JSON 对象填入目标的可写属性
        /// </summary>
        public static void Fill(object target, JsonData json)
        {
            if (json == null || !json.IsObject)
                return;
            foreach (PropertyInfo p in target.GetType().GetProperties())
            {
                string key = ToSnake(p.Name);
                if (!p.CanWrite || !json.ContainsKey(key) || json[key] == null)
                    continue;
                p.SetValue(target, ToValue(p.PropertyType, json[key]), null);
            }
        }

        private static object ToValue(Type type, JsonData json)
        {
            Type plain = Nullable.GetUnderlyingType(type) ?? type;
            if (plain == typeof(string) || plain.IsPrimitive || plain == typeof(DateTime))
            {
                if (json.IsArray || json.IsObject)
                    return null;
                return Convert.ChangeType(json.ToString(), plain, CultureInfo.InvariantCulture);
            }
            if (typeof(IList).IsAssignableFrom(plain))
            {
                IList list = (IList)Activator.CreateInstance(plain);
                Type item = plain.GetGenericArguments()[0];
                if (json.IsArray)
                {
                    for (int i = 0; i < json.Count; i++)
                        list.Add(ToValue(item, json[i]));
                }
                return list;
            }
            object obj = Activator.CreateInstance(plain);
            Fill(obj, json);
            return obj;
        }
    }
}
