/*
 * Adds the mobile-app permission to each user read from SQL, taken as a boolean from column 10
 * once the inherited user fields are filled.
 */
using System.Data.SqlClient;
using ExportImportTool.Data._2_3_22;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_4_10
{
    internal class SqlDataReader : _2_3_22.SqlDataReader
    {
        protected override User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            User user = base.ReadUserTableData(reader);

            user.CanUseMobileApp = reader.GetBoolean(10);

            return user; 
        }
    }
}
