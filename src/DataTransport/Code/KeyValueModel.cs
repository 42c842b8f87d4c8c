namespace DataTransport.Code
{
    /// <summary>
    /// 键值对：存储过程或 SQL 的参数名与参数值
    /// </summary>
    public class KeyValueModel
    {
        public KeyValueModel(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// 参数名，如 @type
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// 参数值
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// 数据库类型，名称即 App.config 中连接字符串的名称
    /// </summary>
    public enum LinkType
    {
        SQLServer,
        Oracle
    }
}
