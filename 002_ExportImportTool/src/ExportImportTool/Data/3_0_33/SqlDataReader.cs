/*
 * Adds each user's badge number from column 13. It is read through the GetString helper instead of
 * directly from the reader, after the inherited fields.
 */
using System.Data.SqlClient;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_33
{
    internal class SqlDataReader : _3_0_32.SqlDataReader
    {
        #region SqlDataReader Members

        protected override User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            User user = base.ReadUserTableData(reader);

            user.BadgeNumber = GetString(reader, 13); 

            return user;
        }
        #endregion
    }
}
