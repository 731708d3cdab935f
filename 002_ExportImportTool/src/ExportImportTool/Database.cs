/*
 * Opens connections from the ConnectionString app setting and reads the schema version with a
 * one-value query.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;

namespace ExportImportTool
{
    /// <summary>
    /// The product's database (SvdsDB2), reached through the ConnectionString setting.
    /// </summary>
    public static class Database
    {
        private const string getVersionSql = "SELECT [version] FROM [databaseVersion]";

        public static SqlConnection CreateConnection()
        {
            return new SqlConnection(ConfigurationManager.AppSettings["ConnectionString"]);
        }

        public static Version GetVersion()
        {
            using (SqlConnection connection = CreateConnection())
            using (SqlCommand command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = getVersionSql;
                // Takes the first row's version: "1.2" parses, an empty table gives null and
                // Version throws, and a non-string column fails the cast.
                return new Version((string)command.ExecuteScalar());
            }
        }
    }
}
