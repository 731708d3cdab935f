/*
 * Adds each user's login-attempt count, read as an integer from column 12 after the base reader
 * has filled all earlier user fields.
 */
using System.Data.SqlClient;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_32
{
    internal class SqlDataReader : _3_0_29.SqlDataReader
    {
        protected override User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            User user = base.ReadUserTableData(reader);

            user.LogInAttempts = reader.GetInt32(12);

            return user;
        }
    }
}
