using System.Configuration;
using System.Data;
using System.Data.Common;

namespace SyleNix.Common
{
    /// <summary>
    /// 直接执行 SQL，使用连接字符串 SyleNixEntities 及其提供程序
    /// </summary>
    public static class DbHelperSQL
    {
        public static DataTable fsQuery(string sql)
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["SyleNixEntities"];
            // The provider is chosen by the ProviderName of the SyleNixEntities connection string.
            DbProviderFactory factory = DbProviderFactories.GetFactory(setting.ProviderName);
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = setting.ConnectionString;
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                DataTable dt = new DataTable();
                // Fill opens the closed connection itself and closes it again. The filled table
                // stays usable after the connection is disposed.
                adapter.Fill(dt);
                return dt;
            }
        }
    }
}
