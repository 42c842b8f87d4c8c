// Stand-in for the TOP SDK (Top.Api), which no package registry serves: the response base, written
// for running and testing this program here.
namespace Top.Api
{
    /// <summary>
    /// 应答基类
    /// </summary>
    public abstract class TopResponse
    {
        /// <summary>
        /// 网关错误码（error_response.code）
        /// </summary>
        public string ErrCode { get; set; }

        /// <summary>
        /// 网关错误信息（error_response.msg）
        /// </summary>
        public string ErrMsg { get; set; }

        /// <summary>
        /// 网关子错误信息（error_response.sub_msg）
        /// </summary>
        public string SubErrMsg { get; set; }

        /// <summary>
        /// 应答原文
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// 网关是否报错
        /// </summary>
        public bool IsError
        {
            get { return !string.IsNullOrEmpty(ErrCode); }
        }
    }
}
