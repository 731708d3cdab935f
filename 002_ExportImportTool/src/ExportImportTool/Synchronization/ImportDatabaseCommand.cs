/*
 * Restores a database from an exported XML file in two passes: a first read finds the Version
 * element and rejects unsupported versions, then a reader chosen for that version loads the tables
 * using the settings and connection. A user-mapping callback is handed on to UsersTable before
 * loading starts.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml;

using ExportImportTool.Data;
using ExportImportTool.MVP;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Synchronization
{
    class ImportDatabaseCommand : Command
    {
        private readonly DataflowSettings dataflowSettings = null;
        private readonly SqlConnection databaseConnection = null;
        private UsersTable.AskToMapUser askToMapUser;

        private Version importedDatabaseVersion;

        public ImportDatabaseCommand(SqlConnection databaseConnection, DataflowSettings dataflowSettings)
        {
            this.databaseConnection = databaseConnection;
            this.dataflowSettings = dataflowSettings;
        }

        public string SourcePath
        {
            // Directory of the import file, resolved against the current directory when the name
            // is relative.
            get { return Path.GetDirectoryName(Path.GetFullPath(dataflowSettings.FileName)); }
        }

        public UsersTable.AskToMapUser AskToMapUserCallback { set => askToMapUser = value; }

        private void CheckImportedDatabaseVersion()
        {
            using (FileStream fileStream = new FileStream(dataflowSettings.FileName, FileMode.Open, FileAccess.Read))
            using (XmlReader reader = XmlReader.Create(fileStream))
            {
                reader.MoveToContent();

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Version")
                    {
                        // Expects at least three dot-separated integers, e.g. "2.1.0" gives
                        // Version 2.1.0; fewer parts or a non-numeric part make this throw, and a
                        // fourth part is ignored.
                        string[] versionParts = reader.ReadString().Split('.');
                        importedDatabaseVersion = new Version(int.Parse(versionParts[0]),
                                                              int.Parse(versionParts[1]),
                                                              int.Parse(versionParts[2]));
                        Log.Message("Imported database version: {0}", importedDatabaseVersion);

                        // Only the first Version element counts; the rest of the file is not read
                        // in this pass.
                        break;
                    }
                }

                if (!Program.Supports(importedDatabaseVersion))
                {
                    Log.Error("Unsupported database version!");
                    throw new UnsupportedDatabaseVersionException(importedDatabaseVersion);

                }
            }
        }
        protected override void Run()
        {
            CheckImportedDatabaseVersion();
            // The callback is set on UsersTable itself, not on an instance, so it must be assigned
            // before the restore that may ask how to map users.
            UsersTable.AskToMapUserCallback = askToMapUser;
            UploadXmlsToDatabase();
        }
        private void UploadXmlsToDatabase()
        {
            // The reader type depends on the version found earlier, so Run must call the version
            // check first.
            IXmlDataReader xmlDataReader = DataReaderWriterFactory.CreateXmlDataReader(importedDatabaseVersion);
            xmlDataReader.RestoreTablesData(dataflowSettings, databaseConnection, ReportProgress);
        }

        public override CommandName Name => CommandName.ImportDatabase;
    }
}
