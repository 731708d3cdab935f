/*
 * Extends the 4_23_0 reader's user row reading with the CanUploadFromComputer flag, read as a
 * boolean from column ordinal 16.
 */
using System.Data.SqlClient;

using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_28_0
{
    internal class SqlDataReader : ExportImportTool.Data._4_23_0.SqlDataReader
    {
        protected override User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            User userEntry = base.ReadUserTableData(reader);
            userEntry.CanUploadFromComputer = reader.GetBoolean(16);
            return userEntry;
        }
    }
}
