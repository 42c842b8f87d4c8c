/*
 * Abstracts database calls so callers can run a query or command without knowing which provider
 * answers.
 */
using System.Data;

namespace DataTransport.Code
{
    /// <summary>
    /// 数据库访问。不含空白的命令文本按存储过程执行，其余按 SQL 文本执行；每个键值对都是一个参数。
    /// </summary>
    public interface IDbAccess
    {
        DataTable ExecuteDataTable(string sql, params KeyValueModel[] p);

        int ExecuteNonQuery(string sql, params KeyValueModel[] p);
    }
}
