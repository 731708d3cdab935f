/*
 * Writes the database to one indented UTF-16 XML file under a single root element: first the
 * checked database version, then each configured table in list order, reporting progress per
 * table. Run creates the target directory if needed, overwrites any existing file, and closes
 * writer and stream even when a step throws.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Xml;

using ExportImportTool.Data;
using ExportImportTool.MVP;
using ExportImportTool.Tables;

namespace ExportImportTool.Synchronization
{
    class ExportDatabaseCommand : Command
    {
        private readonly SqlConnection databaseConnection = null;
        private readonly DataflowSettings dataflowSettings = null;

        private Version currentDatabaseVersion;

        public ExportDatabaseCommand(SqlConnection databaseConnection, DataflowSettings dataflowSettings)
        {
            this.databaseConnection = databaseConnection;
            this.dataflowSettings = dataflowSettings;
        }

        private void WriteDatabaseVersion(XmlWriter writer)
        {
            // The version is kept in a field and checked before the Version element is written; an
            // unsupported version aborts the export with UnsupportedDatabaseVersionException.
            currentDatabaseVersion = Database.GetVersion();
            Log.Message("Exported database version: {0}", currentDatabaseVersion);

            if (!Program.Supports(currentDatabaseVersion))
            {
                Log.Error("Unsupported database version!");
                throw new UnsupportedDatabaseVersionException(currentDatabaseVersion);
            }

            writer.WriteElementString("Version", Database.GetVersion().ToString());
        }

        protected override void Run()
        {
            System.IO.FileStream fileStream = null;
            XmlTextWriter xmlWriter = null;

            try
            {
                CreateDirectoryPath();

                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // handles from opening it while it is written.
                fileStream = new System.IO.FileStream(dataflowSettings.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                xmlWriter = new XmlTextWriter(fileStream, Encoding.Unicode);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 4;
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("DalleRex");

                // The version element comes before all table data; the import side scans for the
                // first Version element.
                WriteDatabaseVersion(xmlWriter);
                foreach (string tableName in dataflowSettings.DataTables)
                {
                    // Each table gets the shared connection plus the same all-data flag and date
                    // filter, so one setting governs every table.
                    SqlTable sqlTable = new SqlTable(databaseConnection,
                        TableFactory.CreateTable(tableName),
                        dataflowSettings.AllData,
                        dataflowSettings.DateTimeFilter);

                    ReportProgress("Export [{0}]...", tableName);
                    sqlTable.DumpData(xmlWriter, dataflowSettings.FileName, ReportProgress);
                    // An empty message clears the per-table status once the dump is done.
                    ReportProgress("");
                }

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
            }
            finally
            {
                // The writer is closed before the stream it wraps.
                if (xmlWriter != null) xmlWriter.Close();
                if (fileStream != null) fileStream.Close();
            }
        }

        private void CreateDirectoryPath()
        {
            var dir = System.IO.Path.GetDirectoryName(dataflowSettings.FileName);
            // A null directory, as for a root path, is skipped.
            if (dir != null && !System.IO.Directory.Exists(dir))
                System.IO.Directory.CreateDirectory(dir);
        }

        public override CommandName Name => CommandName.ExportDatabase;
    }
}
