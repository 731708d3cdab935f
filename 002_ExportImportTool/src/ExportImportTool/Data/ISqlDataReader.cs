/*
 * Defines the SQL reader's contract: checking whether an entity may be inserted, loading all users
 * from a table, and dumping a table's rows into an XML writer.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using ExportImportTool.Synchronization;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data
{
    public interface ISqlDataReader
    {
        bool CheckAllowedInsert(Entity entity, SqlConnection connection, string tableName, ReportDelegate reportDelegate);
        List<Entity> GetAllUsers(SqlConnection connection, string tableName);
        void DumpTableData(SqlConnection connection, string tableName, string targetFileName, XmlTextWriter writer, Version version, ReportDelegate reportDelegate);
    	/// <summary>
    	/// The same dump, limited by a DateFilter.
    	/// </summary>
    	void DumpTableData(SqlConnection connection, string tableName, string targetFileName, XmlTextWriter writer, Version version, ReportDelegate reportDelegate, DateFilter dateFilter);
    }
}
