/*
 * Extends the _3_1_6 reader so users rows also fill UseADAuth, read as a boolean from ordinal 15
 * after every field the base mapping takes.
 */
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_9_0
{
    internal class SqlDataReader: _3_1_6.SqlDataReader
    {
        protected override User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            User user = base.ReadUserTableData(reader);
            user.UseADAuth = reader.GetBoolean(15);
            return user;
        }
    }
}
