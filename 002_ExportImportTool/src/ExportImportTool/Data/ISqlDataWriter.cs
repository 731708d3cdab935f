/*
 * Declares the single operation that inserts one entity over an open SQL connection.
 */
using System.Data.SqlClient;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data
{
	public interface ISqlDataWriter
	{
		void WriteData(SqlConnection connection, Entity entity);
	}
}
