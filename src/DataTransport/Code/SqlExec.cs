/*
 * Turns the static link choice into a provider-specific data access object and runs commands
 * through it. GetDbAccess reads the connection string named after the link value and picks the SQL
 * Server or Oracle factory. DbAccess then opens a fresh connection for each call, builds the
 * command, and disposes both before returning. Because link is static and is read at each
 * GetDbAccess call, changing it affects later DbAccess instances, while existing ones keep the
 * link type they were built with.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Linq;

namespace DataTransport.Code
{
    /// <summary>
    /// 执行类：按 link 选择数据库，连接字符串取 App.config 中与 link 同名的一项
    /// </summary>
    public class SqlExec
    {
        /// <summary>
        /// 当前数据库类型
        /// </summary>
        public static LinkType link = LinkType.SQLServer;

        /// <summary>
        /// 参数标记：SQL Server 为 @，Oracle 为 :
        /// </summary>
        internal static string ParameterMark
        {
            // Merge writes this mark into its generated SQL placeholders, so it must come from the
            // same link value that chose the provider.
            get { return link == LinkType.Oracle ? ":" : "@"; }
        }

        public IDbAccess GetDbAccess()
        {
            // Looks up the entry by enum name, e.g. "Oracle"; if no entry has that name, the
            // indexer returns null and this line throws.
            string connectionString = ConfigurationManager.ConnectionStrings[link.ToString()].ConnectionString;
            DbProviderFactory factory = link == LinkType.Oracle
                ? (DbProviderFactory)OracleClientFactory.Instance
                : SqlClientFactory.Instance;
            return new DbAccess(factory, connectionString, link);
        }
    }

    /// <summary>
    /// ADO.NET 访问类，SQL Server 与 Oracle 共用
    /// </summary>
    internal class DbAccess : IDbAccess
    {
        private readonly DbProviderFactory factory;
        private readonly string connectionString;
        private readonly LinkType linkType;

        public DbAccess(DbProviderFactory factory, string connectionString, LinkType linkType)
        {
            this.factory = factory;
            this.connectionString = connectionString;
            this.linkType = linkType;
        }

        public DataTable ExecuteDataTable(string sql, params KeyValueModel[] p)
        {
            // Each call opens and closes its own connection, so no connection is held between
            // calls.
            using (DbConnection conn = Open())
            using (DbCommand cmd = CreateCommand(conn, sql, p))
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                DataTable dt = new DataTable();
                adapter.SelectCommand = cmd;
                adapter.Fill(dt);
                return dt;
            }
        }

        public int ExecuteNonQuery(string sql, params KeyValueModel[] p)
        {
            using (DbConnection conn = Open())
            using (DbCommand cmd = CreateCommand(conn, sql, p))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        private DbConnection Open()
        {
            DbConnection conn = factory.CreateConnection();
            conn.ConnectionString = connectionString;
            conn.Open();
            return conn;
        }

        private DbCommand CreateCommand(DbConnection conn, string sql, KeyValueModel[] p)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // Text with no whitespace, e.g. "GetData", runs as a stored procedure; "SELECT 1"
            // contains a space and runs as SQL text.
            cmd.CommandType = sql.Any(char.IsWhiteSpace) ? CommandType.Text : CommandType.StoredProcedure;
            // A null parameter array is treated as empty.
            foreach (KeyValueModel kv in p ?? new KeyValueModel[0])
            {
                DbParameter parameter = cmd.CreateParameter();
                // Oracle 的参数名不带 @
                parameter.ParameterName = linkType == LinkType.Oracle ? kv.Key.TrimStart('@') : kv.Key;
                // A null value is sent as DBNull, the ADO.NET form of SQL NULL.
                parameter.Value = (object)kv.Value ?? System.DBNull.Value;
                cmd.Parameters.Add(parameter);
            }
            return cmd;
        }
    }
}
