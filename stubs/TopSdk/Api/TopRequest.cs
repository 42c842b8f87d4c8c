// Stand-in for the TOP SDK (Top.Api), which no package registry serves: the request base that the
// program's requests derive from, written for running and testing this program here.
using System.Collections.Generic;
using Top.Api.Util;

namespace Top.Api
{
    /// <summary>
    /// 开放平台请求，T 为其应答
    /// </summary>
    public interface ITopRequest<T> where T : TopResponse
    {
        /// <summary>
        /// 接口名，如 alibaba.alihealth.drug.kyt.listparts
        /// </summary>
        string GetApiName();

        /// <summary>
        /// 业务参数（下划线名称 → 文本值）
        /// </summary>
        IDictionary<string, string> GetParameters();
    }

    /// <summary>
    /// 请求基类：公开属性按下划线名称作为业务参数
    /// </summary>
    public abstract class BaseTopRequest<T> : ITopRequest<T> where T : TopResponse
    {
        public abstract string GetApiName();

        public IDictionary<string, string> GetParameters()
        {
            return TopUtils.ToParameters(this);
        }
    }
}
