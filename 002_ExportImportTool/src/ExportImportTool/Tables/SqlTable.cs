/*
 * Reads and writes one named table over a caller-owned SqlConnection. Each call uses a reader or
 * writer from DataReaderWriterFactory that matches the database version captured at construction.
 * Export goes through DumpData, for the whole table or limited by a DateFilter. Import goes
 * through Insert one entity at a time; an entity is skipped when the reader disallows it, or when
 * it is a user that the UsersTable callback reports as mapped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using ExportImportTool.Data;
using ExportImportTool.Synchronization;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Tables
{
    /// <summary>
    /// A table of the connected database, read and written in the database's version.
    /// </summary>
    public class SqlTable
    {
        private readonly SqlConnection connection;
        private readonly Table table;
        private readonly bool allData;
        private readonly DateFilter dateFilter;
        private readonly Version version;

        /// <summary>
        /// Whole-table form: allData is true and no date filter is kept.
        /// </summary>
        public SqlTable(SqlConnection connection, Table table) : this(connection, table, true, null)
        {
        }

        public SqlTable(SqlConnection connection, Table table, bool allData, DateFilter dateFilter)
        {
            this.connection = connection;
            this.table = table;
            this.allData = allData;
            this.dateFilter = dateFilter;
            // The version is read once per instance, so every later dump and insert uses the same
            // reader and writer version.
            version = Database.GetVersion();
        }

        public string Name { get => table.Name; }

        public void DumpData(XmlTextWriter writer, string fileName, ReportDelegate report)
        {
            ISqlDataReader reader = DataReaderWriterFactory.CreateSqlDataReader(version);
            // The filter is used only when allData is false; in that case it is passed as given,
            // even when null.
            if (allData)
            {
                reader.DumpTableData(connection, Name, fileName, writer, version, report);
            }
            else
            {
                reader.DumpTableData(connection, Name, fileName, writer, version, report, dateFilter);
            }
        }

        public void Insert(Entity entity, ReportDelegate report)
        {
            // Opens the connection on first use and leaves it open afterwards; closing it is up to
            // the caller.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            ISqlDataReader reader = DataReaderWriterFactory.CreateSqlDataReader(version);
            if (!reader.CheckAllowedInsert(entity, connection, Name, report))
            {
                return;
            }

            User user = entity as User;
            // Only users reach the static callback, together with every user the reader finds in
            // this table. A true answer means the imported user was already mapped, so nothing is
            // written for it.
            if (user != null && UsersTable.AskToMapUserCallback != null)
            {
                List<User> users = reader.GetAllUsers(connection, Name).Cast<User>().ToList();
                if (UsersTable.AskToMapUserCallback(user, users))
                {
                    return;
                }
            }

            DataReaderWriterFactory.CreateSqlDataWriter(version).WriteData(connection, entity);
        }
    }
}
