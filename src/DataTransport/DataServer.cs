/*
 * Upserts a list of objects into a table by reflection. It builds one UPDATE and one INSERT
 * statement up front, then runs them for each item through the configured data access.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DataTransport.Code;

namespace DataTransport
{
    public class DataServer
    {
        /// <summary>
        /// 按 key 合并到与 T 同名的表：每个公共属性一列，先按 key 更新，未更新到行时插入
        /// </summary>
        public static void Merge<T>(List<T> list, string key)
        {
            PropertyInfo[] props = typeof(T).GetProperties();
            string mark = SqlExec.ParameterMark;
            string table = typeof(T).Name;
            // For properties Id and Name with key "Id" on SQL Server, this gives "UPDATE T SET
            // Name=@Name WHERE Id=@Id".
            string update = $"UPDATE {table} SET " +
                string.Join(",", props.Where(p => p.Name != key).Select(p => $"{p.Name}={mark}{p.Name}")) +
                $" WHERE {key}={mark}{key}";
            string insert = $"INSERT INTO {table} ({string.Join(",", props.Select(p => p.Name))}) VALUES (" +
                string.Join(",", props.Select(p => mark + p.Name)) + ")";
            IDbAccess da = new SqlExec().GetDbAccess();
            foreach (T item in list)
            {
                // Keys always carry "@", and DbAccess strips it for Oracle to match the ":"
                // placeholders. Values go in as strings, and null stays null.
                KeyValueModel[] values = props
                    .Select(p => new KeyValueModel("@" + p.Name, p.GetValue(item, null)?.ToString()))
                    .ToArray();
                // Zero affected rows means no row has this key, so the same values are inserted.
                if (da.ExecuteNonQuery(update, values) == 0)
                {
                    da.ExecuteNonQuery(insert, values);
                }
            }
        }
    }
}
