/*
 * Exports the rows of six SQL Server tables to XML, and checks whether an incoming entity already
 * exists in the target database. For export, ReadEntitiesTableData gets every matching id through
 * FetchEntitiesIndexes and sorts the list. It then walks the list in fixed-size slices, and
 * DumpEntitiesChunk turns each slice into a BETWEEN query whose rows the per-table Read methods
 * convert into entities for an IXmlDataWriter chosen by version. Query text is built in two
 * ordered steps: ModifyEntitiesCommand sets the base SELECT and an optional date WHERE, then
 * SetBoundariesCommand appends the id range with "where" or "and". For import, CheckItemNotExists
 * searches by a natural key and records user and category id mappings when a match is found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ExportImportTool.Tables.Entities;
using ExportImportTool.Tables.Mappings;
using ExportImportTool.Synchronization;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace ExportImportTool.Data._2_2_8
{

    /// <summary>
    /// Holds no instance fields; everything shared between calls lives in the connection passed in,
    /// the static UsersMapping and CategoriesMapping, and the StorageFilesExporter singleton.
    /// </summary>
    public class SqlDataReader : ISqlDataReader
    {
        /// <summary>
        /// Counts positions in the sorted id list, not id values, and applies to every table except
        /// files, which uses 5000 per slice.
        /// </summary>
        private const int defaultChunkSize = 100000;
        private const string searchFilesIdSql = "SELECT fileId FROM fsengine_files WHERE fileName=@fileName";
        /// <summary>
        /// {0} takes the table name, and the backslash declared after ESCAPE matches the one
        /// EscapeLikePattern inserts, so %, _ and [ in a stored message are matched as plain
        /// characters.
        /// </summary>
        private const string searchEventIdSql = "SELECT eventId FROM {0} WHERE timestamp=@timestamp and eventMessage LIKE @eventMessage ESCAPE '\\'";
        private const string searchCategoryIdSql = "SELECT categoryId FROM {0} WHERE CategoryName LIKE @categoryName ESCAPE '\\'";
        private const string searchCameraIdSql = "SELECT cameraId FROM {0} WHERE serialNo=@serialNo";
        /// <summary>
        /// Only active rows count, so an inactive user with the same login is not found and the
        /// entity is reported as insertable.
        /// </summary>
        private const string searchUserIdSql = "SELECT userId FROM {0} WHERE login=@login AND active=1";

        private const string getFilesIndexesSql = "SELECT [fileId] FROM [{0}] f";
        private const string getEventsIndexes = "SELECT [eventId] FROM [{0}]";
        private const string getCategoriesIndexes = "SELECT [categoryId] FROM [{0}]";
        private const string getCamerasIndexes = "SELECT [cameraId] FROM [{0}]";
        private const string getStoragesIndexes = "SELECT [storageId] FROM [{0}]";
        private const string getUsersIndexes = "SELECT [userId] FROM [{0}]";
        /// <summary>
        /// With SELECT * the Read methods depend on the table's physical column order; for example,
        /// ReadUserTableData expects the login in column 2.
        /// </summary>
        protected const string getAllEntitiesSql = "SELECT * FROM {0}";

        #region Interface implementation
        /// <summary>
        /// Returns true when no matching row exists; when it returns false for a user or category,
        /// a source-to-target id mapping has already been recorded.
        /// </summary>
        public bool CheckAllowedInsert(Entity entity, SqlConnection connection, string tableName, ReportDelegate reportDelegate)
        {
            return this.CheckItemNotExists(entity, connection, tableName, reportDelegate);
        }

        public List<Entity> GetAllUsers(SqlConnection connection, string tableName)
        {
            return this.GetListUsers(connection, tableName);
        }

        public void DumpTableData(SqlConnection connection, string tableName, string targetFileName, XmlTextWriter writer, Version version, ReportDelegate reportDelegate)
        {
            this.ReadEntitiesTableData(connection, tableName, targetFileName, writer, version, reportDelegate);
        }

        /// <summary>
        /// Same as the overload above except that the date filter is passed on; the other overload
        /// leaves it at its default of null, so no date clause is added.
        /// </summary>
        public void DumpTableData(SqlConnection connection, string tableName, string targetFileName, XmlTextWriter writer, Version version, ReportDelegate reportDelegate, DateFilter dateFilter)
        {
            this.ReadEntitiesTableData(connection, tableName, targetFileName, writer, version, reportDelegate, dateFilter);
        }
        #endregion

        #region ReadTablesData methods

        /// <summary>
        /// Ordinals follow the SELECT * column order; only Name and StorageName tolerate NULL (they
        /// become empty strings), while the other columns are read directly.
        /// </summary>
        protected virtual User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            return new User
            {
                UserId = reader.GetInt32(0),
                Role = reader.GetInt32(1),
                Login = reader.GetString(2),
                Password = reader.GetString(3),
                Name = this.GetString(reader, 4),
                StorageName = this.GetString(reader, 5),
                Active = reader.GetBoolean(6),
                ForceToChangePassword = reader.GetBoolean(7),
                AllowViewAllVideos = reader.GetBoolean(8)
            };
        }

        protected string GetString(System.Data.SqlClient.SqlDataReader reader, int index)
        {
            // The indexer check comes first because GetString throws on a NULL column.
            if (!(reader[index] is System.DBNull))
            {
                return reader.GetString(index);
            }
            return String.Empty;
        }

        protected virtual Storage ReadStoragesTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            return new Storage
            {
                StorageId = reader.GetInt32(0),
                StorageName = reader.GetString(1)
            };
        }

        protected virtual Camera ReadCamerasTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            return new Camera
            {
                CameraId = reader.GetInt32(0),
                SerialNo = reader.GetString(1),
                OwnerId = reader.GetInt32(2),
                PublicKey = BytesToString(reader, 3)
            };
        }

        /// <summary>
        /// Encodes a binary column as hexadecimal text, two digits per byte, so a 2-byte value
        /// gives a 4-character string; NULL gives an empty string.
        /// </summary>
        protected static string BytesToString(System.Data.SqlClient.SqlDataReader reader, int index)
        {
            if (!(reader[index] is System.DBNull))
            {
                return new SoapHexBinary((byte[])reader.GetValue(index)).ToString();
            }
            return string.Empty;
        }

        protected virtual Category ReadCategoryTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            return new Category
            {
                CategoryId = reader.GetInt32(0),
                CategoryName = reader.GetString(1)
            };
        }

        #endregion

        #region Methods for fetching entities from the database

        // Modifies command for fetch of entity list
        protected virtual void ModifyEntitiesCommand(string tableName, SqlCommand command, DateFilter dateFilter)
        {
            // Only files and masterlog honour the date filter; the other four tables always get an
            // unfiltered SELECT even when a filter is supplied.
            switch (tableName)
            {
                case "files":
                    this.CreateFilesSqlCommand(command);
                    this.AddDateFilesFilter(command, dateFilter);
                    break;
                case "masterlog":
                    command.CommandText = String.Format(getAllEntitiesSql, tableName);
                    this.AddDateEventsFilter(command, dateFilter);
                    break;
                case "categories":
                case "cameras":
                case "storages":
                case "users":
                    command.CommandText = String.Format(getAllEntitiesSql, tableName);
                    break;
                default: throw new ArgumentException("There is no table with specified name.");
            }
        }

        // Creates sql command for fetching files data with appropriated category ID and used storage path
        protected virtual void CreateFilesSqlCommand(SqlCommand command)
        {
            // The select list fixes the ordinals that ReadFileTableData reads, 0 for fileId
            // through 12 for fileCategory; because fileCategories is LEFT JOINed, a file in
            // several categories yields one row per category, and a file in none yields a NULL
            // category.
            command.CommandText = "SELECT f.[fileId], f.[storageId], f.[ownerId], f.[keepForever], f.[creationDate], f.[signature], "
                                    + "f.[signatureValid], f.[fileName], f.[comments], f.[duration], f.[recordedDate], fe.[fileName] as [filePath], "
                                    + "fc.[categoryId] as [fileCategory] FROM [files] f LEFT JOIN [fsengine_files] fe ON f.fileId = fe.fileId "
                                    + "LEFT JOIN [fileCategories] fc ON f.fileId = fc.fileId";
        }

        // Sets boundaries to SQL select query
        protected virtual void SetBoundariesCommand(string tableName, SqlCommand command, int start, int finish, DateFilter dateFilter)
        {
            // Must run after ModifyEntitiesCommand; when a date filter has already added a WHERE,
            // " and " is appended instead, and both bounds are inclusive, so start 17 and finish
            // 5230 give " where f.[fileId] between 17 and 5230".
            switch (tableName)
            {
                case "files":
                    command.CommandText += dateFilter == null ? String.Format(" where f.[fileId] between {0} and {1}", start, finish)
                       : String.Format(" and f.[fileId] between {0} and {1}", start, finish);
                    break;
                case "masterlog":
                    command.CommandText += dateFilter == null ? String.Format(" where [eventId] between {0} and {1}", start, finish)
                       : String.Format(" and [eventId] between {0} and {1}", start, finish);
                    break;
                case "categories":
                    command.CommandText += String.Format(" where [categoryId] between {0} and {1}", start, finish);
                    break;
                case "cameras":
                    command.CommandText += String.Format(" where [cameraId] between {0} and {1}", start, finish);
                    break;
                case "storages":
                    command.CommandText += String.Format(" where [storageId] between {0} and {1}", start, finish);
                    break;
                case "users":
                    command.CommandText += String.Format(" where [userId] between {0} and {1}", start, finish);
                    break;
                default: throw new ArgumentException("There is no table with specified name.");
            }
        }

        // Modifies command for fetching indexes
        protected virtual void ModifyIndexesCommand(SqlCommand command, string tableName, DateFilter dateFilter)
        {
            // Applies the same date filters as the entity query, so the id list covers exactly the
            // rows that the chunk queries will later return.
            switch (tableName)
            {
                case "files":
                    command.CommandText = String.Format(getFilesIndexesSql, tableName);
                    this.AddDateFilesFilter(command, dateFilter);
                    break;
                case "masterlog":
                    command.CommandText = String.Format(getEventsIndexes, tableName);
                    this.AddDateEventsFilter(command, dateFilter);
                    break;
                case "categories":
                    command.CommandText = String.Format(getCategoriesIndexes, tableName);
                    break;
                case "cameras":
                    command.CommandText = String.Format(getCamerasIndexes, tableName);
                    break;
                case "storages":
                    command.CommandText = String.Format(getStoragesIndexes, tableName);
                    break;
                case "users":
                    command.CommandText = String.Format(getUsersIndexes, tableName);
                    break;
                default: throw new ArgumentException("There is no table with specified name.");
            }
        }

        // Reads entities data from data reader depending on entity table name
        protected virtual Entity ReadEntityTableData(System.Data.SqlClient.SqlDataReader reader, string tableName)
        {
            // The reader must come from a query built by ModifyEntitiesCommand for the same table
            // name, because each branch reads fixed ordinals.
            switch (tableName)
            {
                case "files":
                    return this.ReadFileTableData(reader);
                case "masterlog":
                    return this.ReadEventTableData(reader);
                case "categories":
                    return this.ReadCategoryTableData(reader);
                case "cameras":
                    return this.ReadCamerasTableData(reader);
                case "storages":
                    return this.ReadStoragesTableData(reader);
                case "users":
                    return this.ReadUserTableData(reader);
                default: throw new ArgumentException("There is no table with specified name.");
            }
        }
        #endregion

        #region Methods for checking, whether entity can be inserted

        // Creates sql command for searching the id of an existing entity
        protected virtual void SearchEntityIdCommand(SqlCommand command, string tableName, Entity entity)
        {
            // Storages have no branch, so checking a storage throws ArgumentException; the entity
            // must be of the type that matches tableName, because each branch casts with as and
            // then reads its properties.
            switch (tableName)
            {
                case "files":
                    var file = entity as File;
                    command.CommandText = SqlDataReader.searchFilesIdSql;
                    // A null key is sent as DBNull.Value because a parameter whose value is null
                    // is treated as not supplied.
                    command.Parameters.AddWithValue("@fileName", (object)file.FilePath ?? DBNull.Value);
                    break;
                case "masterlog":
                    var eventEntry = entity as Event;
                    command.CommandText = String.Format(SqlDataReader.searchEventIdSql, tableName);
                    // The "s" pattern formats the timestamp as yyyy-MM-ddTHH:mm:ss, dropping
                    // fractions of a second, so the comparison is made at whole-second precision.
                    command.Parameters.AddWithValue("@timestamp", eventEntry.TimeStamp.ToString("s"));
                    // The message is escaped before being used as a LIKE pattern, so only an exact
                    // text match counts.
                    command.Parameters.AddWithValue("@eventMessage", (object)EscapeLikePattern(eventEntry.EventMessage) ?? DBNull.Value);
                    break;
                case "categories":
                    var category = entity as Category;
                    command.CommandText = String.Format(SqlDataReader.searchCategoryIdSql, tableName);
                    command.Parameters.AddWithValue("@categoryName", (object)EscapeLikePattern(category.CategoryName) ?? DBNull.Value);
                    break;
                case "cameras":
                    var camera = entity as Camera;
                    command.CommandText = String.Format(SqlDataReader.searchCameraIdSql, tableName);
                    command.Parameters.AddWithValue("@serialNo", (object)camera.SerialNo ?? DBNull.Value);
                    break;
                case "users":
                    var user = entity as User;
                    command.CommandText = String.Format(SqlDataReader.searchUserIdSql, tableName);
                    command.Parameters.AddWithValue("@login", (object)user.Login ?? DBNull.Value);
                    break;
                default: throw new ArgumentException("There is no table with specified name.");
            }
        }
        #endregion

        #region Dumping Data to Target XML File
        // Fetches indexes of entities before dumping them
        // because it is very hard to determine correct chunks
        protected List<int> FetchEntitiesIndexes(SqlConnection connection, string tableName,
                                                                        DateFilter dateFilter)
        {
            var entitiesIndexes = new List<int>();
            using (var command = connection.CreateCommand())
            {
                // Opens the connection only if needed, but the Close below runs in every case, so
                // the connection always ends up closed.
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }
                this.ModifyIndexesCommand(command, tableName, dateFilter);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        entitiesIndexes.Add(reader.GetInt32(0));
                    }
                }
                // Closing here means DumpEntitiesChunk must reopen the connection for each slice,
                // which it does.
                connection.Close();
            } 
            return entitiesIndexes;
        }

        // Checks whether entity can be inserted; an already existing entity gets mapped to its id
        protected virtual bool CheckItemNotExists(Entity entity, SqlConnection connection, string tableName,
                                                        ReportDelegate reportDelegate)
        {
            // -1 means "not found"; the test below treats any id of 0 or more as an existing row.
            var entityId = -1;
            using (var command = connection.CreateCommand())
            {
                // No Open call is made here, so the caller must pass a connection that is already
                // open.
                this.SearchEntityIdCommand(command, tableName, entity);
                using (var reader = command.ExecuteReader())
                {
                    // If several rows match, the id from the last row read wins.
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        if (reader.GetValues(values) == reader.FieldCount)
                        {
                            // A NULL id is treated the same as no match.
                            entityId = (reader[0] is System.DBNull) ? -1 : reader.GetInt32(0);
                        }
                    }
                }
            }
            if (entityId >= 0)
            {
                this.UpdateEntityMapping(entity, entityId, reportDelegate);
            }
            return (entityId < 0);
        }

        // Updates entities mappings
        protected virtual void UpdateEntityMapping(Entity entity, int entityId, ReportDelegate reportDelegate)
        {
            // Only users and categories are mapped; an existing camera, file or event just makes
            // CheckItemNotExists return false, with nothing recorded.
            User user = entity as User;
            if (user != null)
            {
                reportDelegate("\tUser {0} mapped to {1}", user.UserId, entityId);
                UsersMapping.Add(user.UserId, entityId);
            }
            Category category = entity as Category;
            if (category != null)
            {
                reportDelegate("\tCategory {0} mapped to {1}", category.CategoryId, entityId);
                CategoriesMapping.Add(category.CategoryId, entityId);
            }
        }

        // Dumps entities of certain table to target XML-file
        protected virtual void ReadEntitiesTableData(SqlConnection connection, string tableName, string targetFileName,
                                                                          XmlTextWriter writer, Version version, ReportDelegate reportDelegate,
                                                                          DateFilter dateFilter = null)
        {
            // The table element wraps every chunk and is written even when no ids are found, which
            // gives an empty element.
            writer.WriteStartElement(tableName);

            var indexes = FetchEntitiesIndexes(connection, tableName, dateFilter);
            // Sorting turns each range of positions into a contiguous range of ids, so BETWEEN on
            // a slice's first and last id selects exactly that slice.
            indexes.Sort(); // presort
            // Example: 12000 file ids with a slice size of 5000 give slices at positions 0–4999,
            // 5000–9999 and 10000–11999, the last one clamped by the check below, and the reports
            // read Done (5000/12000), (10000/12000) and (12000/12000).
            var chunkSize = tableName == "files" ? 5000 : defaultChunkSize;
            var chunk = 0;
            var lastIndex = chunkSize - 1;
            // One writer instance is created for the version and reused for every chunk.
            var xmlDataWriter = DataReaderWriterFactory.CreateXmlDataWriter(version);
            while (chunk < indexes.Count && indexes.Count > 0)
            {
                // Clamps only the final, shorter slice to the last valid position.
                if (lastIndex >= indexes.Count) lastIndex = indexes.Count - 1;
                this.DumpEntitiesChunk(writer, connection, indexes[chunk], indexes[lastIndex], dateFilter, tableName, targetFileName, xmlDataWriter, reportDelegate);
                // Flushing after each slice pushes the XML out progressively instead of holding
                // the whole table.
                writer.Flush();
                reportDelegate("Done ({0}/{1})", lastIndex + 1, indexes.Count);
                chunk += chunkSize;
                lastIndex += chunkSize;
            }
            writer.WriteEndElement();
        }

        // Fetches all users 
        protected List<Entity> GetListUsers(SqlConnection connection, string tableName)
        {
            var usersList = new List<Entity>();
            using (var command = connection.CreateCommand())
            {
                // No date filter is applied and the connection is not opened here, so it must
                // already be open; tableName should be "users" for the list to hold User entities.
                this.ModifyEntitiesCommand(tableName, command, null);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Entity user = this.ReadEntityTableData(reader, tableName);
                        usersList.Add(user);
                    }
                }
            }
            return usersList;
        }

        // Dumps entities data into xml file, considering current chunk properties - first and last entities fileds
        protected void DumpEntitiesChunk(XmlTextWriter writer, SqlConnection connection, int first, int last,
                                                DateFilter dateFilter, string tableName, string targetFileName, IXmlDataWriter xmlDataWriter,  
                                                ReportDelegate reportDelegate)
        {
            using (var command = connection.CreateCommand())
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open(); 
                }
                // The base query must be built before the boundaries, because SetBoundariesCommand
                // appends to CommandText and picks "where" or "and" from the filter.
                this.ModifyEntitiesCommand(tableName, command, dateFilter);
                this.SetBoundariesCommand(tableName, command, first, last, dateFilter);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        if (reader.GetValues(values) == reader.FieldCount)
                        {
                            var entity = this.ReadEntityTableData(reader, tableName);
                            // Each storage row is handed to the exporter's cache before being
                            // written to XML.
                            if (tableName == "storages")
                                StorageFilesExporter.Instance.TryToCacheStorage(entity);
                            if (tableName == "files")
                            {
                                // A file row goes into the XML only if the exporter reports that
                                // its internal data was exported alongside targetFileName;
                                // otherwise it is left out and reported below.
                                if (StorageFilesExporter.Instance.TryToExportInternalData(entity, targetFileName))
                                {
                                    xmlDataWriter.WriteData(writer, entity);
                                }
                                else
                                {
                                    File file = entity as File;
                                    reportDelegate("\t\tCannot export file (fileId={0})", file.FileId.ToString());
                                }
                            }
                            else
                            {
                                xmlDataWriter.WriteData(writer, entity);
                            }
                        }
                        else
                        {
                            throw new Exception("!");
                        }
                    }
                }
                // Closed after every slice; the next call reopens it at the check above.
                connection.Close();
            }
        }
        #endregion

        #region Helpers / Read table data
        
        // Adds date filter to events sql query
        protected virtual void AddDateEventsFilter(SqlCommand command, DateFilter dateFilter)
        {
            // Adds the only WHERE clause for masterlog, which is why SetBoundariesCommand switches
            // to " and " when a filter exists; both date bounds are inclusive.
            if (dateFilter != null)
            {
                command.CommandText += " where [timestamp] >= @fromDate and [timestamp] <= @toDate";
                command.Parameters.AddWithValue("@fromDate", dateFilter.FromDate);
                command.Parameters.AddWithValue("@toDate", dateFilter.ToDate);
            }
        }

        // Adds date filter to files sql query
        protected virtual void AddDateFilesFilter(SqlCommand command, DateFilter dateFilter)
        {
            // Appended to both the index query and the joined entity query, so the two return the
            // same set of file ids for the same filter.
            if (dateFilter != null)
            {
                command.CommandText += " where [creationDate] >= @fromDate and [creationDate] <= @toDate";
                command.Parameters.AddWithValue("@fromDate", dateFilter.FromDate);
                command.Parameters.AddWithValue("@toDate", dateFilter.ToDate);
            }
        }

        // Reads files data
        protected virtual File ReadFileTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            // Ordinals follow CreateFilesSqlCommand; a NULL owner becomes 0, NULL duration and
            // recorded date become null, and a NULL category becomes -1, while filePath is read
            // without a null check and so needs a matching fsengine_files row.
            return new File
            {
                FileId = reader.GetInt32(0),
                StorageId = reader.GetInt32(1),
                OwnerId = (reader[2] is System.DBNull) ? 0 : reader.GetInt32(2),
                KeepForever = reader.GetBoolean(3),
                CreationDate = reader.GetDateTime(4),
                Signature = BytesToString(reader, 5),
                SignatureValid = reader.GetInt32(6),
                FileName = this.GetString(reader, 7),
                Comments = this.GetString(reader, 8),
                Duration = (reader[9] is System.DBNull) ? (DateTime?)null : reader.GetDateTime(9),
                RecordedDate = (reader[10] is System.DBNull) ? (DateTime?)null : reader.GetDateTime(10),
                FilePath = reader.GetString(11),
                FileCategoryId = (reader[12] is System.DBNull) ? -1 : reader.GetInt32(12),
            };
        }

        // Reads events data
        protected virtual Event ReadEventTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            // Ordinals follow the SELECT * column order of the event table, and none of these
            // columns is checked for NULL.
            return new Event
            {
                EventId = reader.GetInt32(0),
                Severity = reader.GetInt32(1),
                SourceName = reader.GetString(2),
                TimeStamp = reader.GetDateTime(3),
                EventMessage = reader.GetString(4)
            };
        }

        // Replaces all quotes in input string for sql syntax work
        protected string ReplaceQuotes(string sourceString)
        {
            // Doubles each single quote so the text can sit inside a quoted SQL literal; for
            // example, it's becomes it''s.
            return sourceString.Replace("'", "''");
        }

        // Escapes LIKE wildcard characters so that the value is matched literally
        private static string EscapeLikePattern(string value)
        {
            // Null passes straight through so that the callers' ?? can replace it with
            // DBNull.Value.
            if (value == null)
            {
                return null;
            }
            // Backslash is replaced first so that the backslashes added for the other characters
            // are not doubled again; for example, 50%_off becomes 50\%\_off, and a [ is escaped
            // because LIKE would otherwise start a character set.
            return value.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_").Replace("[", "\\[");
        }
        #endregion
    }
}
