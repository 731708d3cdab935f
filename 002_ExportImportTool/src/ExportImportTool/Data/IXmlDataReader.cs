/*
 * Declares the operation that restores table data into SQL Server under the given
 * DataflowSettings, reporting through a ReportDelegate.
 */
using System.Data.SqlClient;
using ExportImportTool.Synchronization;

namespace ExportImportTool.Data
{
	public interface IXmlDataReader
	{
		void RestoreTablesData(DataflowSettings settings, SqlConnection connection, ReportDelegate reportDelegate);
	}
}
