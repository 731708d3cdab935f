/*
 * Reads a user row through the inherited reader, then adds the delete-video flag.
 */
using System.Data.SqlClient;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_4_27
{
    internal class SqlDataReader : _2_4_10.SqlDataReader
    {
        protected override User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            User user = base.ReadUserTableData(reader);
            // The flag is read by position, so it must sit at column index 11.
            user.DeleteVideoInAdmin = reader.GetBoolean(11);
            return user;
        }
    }
}
