/*
 * Inserts imported entities into SQL Server tables, picking an insert routine by each entity's
 * name. Inserts that create identity values use OUTPUT INSERTED, so ExecuteScalar returns the new
 * id. New user and category ids are recorded in UsersMapping and CategoriesMapping, which later
 * events, cameras and files use to translate their exported owner and category ids; storage ids go
 * through StoragesMapping, which this class only reads. An id that is not mapped passes through
 * unchanged, so users and categories need to be written before the rows that refer to them. The
 * insert routines are virtual, so a derived writer can replace one table's insert.
 */
using System;
using System.Data;
using System.IO;
using System.Data.SqlClient;

using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;
using ExportImportTool.Tables.Mappings;
using ExportImportTool.Synchronization;

namespace ExportImportTool.Data._2_2_8
{
    /// <summary>
    /// Data writer.
    /// </summary>
    public class SqlDataWriter : ISqlDataWriter
    {
        #region ISqlDataWriter

        /// <summary>
        /// Explicit interface member, reachable only through an ISqlDataWriter reference; it
        /// forwards straight to the overridable dispatcher.
        /// </summary>
        void ISqlDataWriter.WriteData(SqlConnection connection, Entity entity)
        {
            EntityToSql(connection, entity);
        }

        #endregion

        /// <summary>
        /// Dispatches on the name string, not the runtime type, and casts with as; a name other
        /// than the five handled here throws ArgumentOutOfRangeException before the database is
        /// touched.
        /// </summary>
        protected virtual void EntityToSql(SqlConnection connection, Entity entity)
        {
            switch (entity.GetEntityName())
            {
                case "User": WriteUserData(connection, entity as User);
                    break;
                 
                case "Event": WriteEventData(connection, entity as Event);
                     break;

                case "Camera": WriteCameraData(connection, entity as Camera);
                     break;

                case "Category": WriteCategoryData(connection, entity as Category);
                     break;

                case "File": WriteFileData(connection, entity as Tables.Entities.File);
                    break;
                
                default:
                    throw new ArgumentOutOfRangeException(String.Format("Unknown entity name: '{0}'!", entity.GetEntityName()));
            }
        }

        /// <summary>
        /// Sized overload for variable-length types: it builds the parameter through the unsized
        /// overload and then sets Size, e.g. 50 for the VarChar login.
        /// </summary>
        protected static SqlParameter CreateParameter(string name, SqlDbType type, int size, object value)
        {
            SqlParameter param = CreateParameter(name, type, value);
            param.Size = size;
            return param;
        }

        /// <summary>
        /// The value is assigned as given, so a caller that wants SQL NULL passes DBNull.Value, as
        /// SetNullableDate does.
        /// </summary>
        protected static SqlParameter CreateParameter(string name, SqlDbType type, object value)
        {
            return new SqlParameter(name, type) { Value = value };
        }

        #region Table Io

        protected virtual void WriteUserData(SqlConnection connection, User user)
        {
            // The storage name read from the export is discarded, and every imported user is
            // inserted with an empty storage name.
            user.StorageName = string.Empty;

            using (SqlCommand command = CreateInsertSqlCommandForUser(connection, user))
            {
                // Because of the OUTPUT INSERTED.userId clause, the insert returns the generated
                // id as a single scalar, which is cast to int.
                int newUserId = (int)command.ExecuteScalar();

                if (newUserId < 0)
                {
                    throw new Exception(String.Format("Failed to insert user: {0}", user.Name));
                }
               
                // Pairs the exported id with the new one, so events, cameras and files written
                // later can look up this user's new id.
                UsersMapping.Add(user.UserId, newUserId);
            }
        }

        /// <summary>
        /// The caller owns the returned command and disposes it; the declared parameter sizes
        /// follow the column widths, e.g. 40 for the password.
        /// </summary>
        protected virtual SqlCommand CreateInsertSqlCommandForUser(SqlConnection connection, User user)
        {
            SqlCommand command = connection.CreateCommand();
            command.CommandText = String.Format("INSERT INTO [{0}] (role, login, password, name, storageName, active, forceToChangePassword, allowViewAllVideos) " +
                                                "OUTPUT INSERTED.userId VALUES (@role, @login, @password, @userName, @storageName, @active, @forceToChangePassword, @allowViewAllVideos)", "users");

            command.Parameters.Add(CreateParameter("@role", SqlDbType.Int, user.Role));
            command.Parameters.Add(CreateParameter("@login", SqlDbType.VarChar, 50, user.Login));
            command.Parameters.Add(CreateParameter("@password", SqlDbType.VarChar, 40, user.Password));
            command.Parameters.Add(CreateParameter("@userName", SqlDbType.NVarChar, 50, user.Name));
            command.Parameters.Add(CreateParameter("@storageName", SqlDbType.NVarChar, 512, user.StorageName));
            // Booleans are sent to the Bit parameters as 1 or 0.
            command.Parameters.Add(CreateParameter("@active", SqlDbType.Bit, user.Active ? 1 : 0));
            command.Parameters.Add(CreateParameter("@forceToChangePassword", SqlDbType.Bit, user.ForceToChangePassword ? 1 : 0));
            command.Parameters.Add(CreateParameter("@allowViewAllVideos", SqlDbType.Bit, user.AllowViewAllVideos ? 1 : 0));

            return command;
        }

        protected virtual void WriteEventData(SqlConnection connection, Event eventEntry)
        {
            if (UsersMapping.Mapped(eventEntry.UserId))
            {
                eventEntry.UserId = UsersMapping.GetMapping(eventEntry.UserId);
            }

            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = String.Format("INSERT INTO [{0}] (severity, sourceName, timestamp, eventMessage) " +
                                           "OUTPUT INSERTED.eventId VALUES (@severity, @sourceName, @timeStamp, @eventMessage)", "masterlog");

                command.Parameters.Add(CreateParameter("@severity", SqlDbType.Int, eventEntry.Severity));
                command.Parameters.Add(CreateParameter("@sourceName", SqlDbType.VarChar, 50, eventEntry.SourceName));
                // The timestamp is sent as text in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss),
                // which SQL Server converts to DateTime; fractions of a second are not kept.
                command.Parameters.Add(CreateParameter("@timeStamp", SqlDbType.DateTime, eventEntry.TimeStamp.ToString("s")));
                command.Parameters.Add(CreateParameter("@eventMessage", SqlDbType.NText, eventEntry.EventMessage));

                // A returned id below zero counts as failure; otherwise the new event id is not
                // stored anywhere.
                if ((int)command.ExecuteScalar() < 0)
                {
                    throw new Exception(String.Format("Failed to insert event: {0}", eventEntry.EventMessage));
                }
            }
        }

        protected virtual void WriteCameraData(SqlConnection connection, Camera camera)
        {
            // Translates the exported owner id to the new user id when that user was inserted
            // earlier in this run; an unmapped owner id is inserted as it is.
            if (UsersMapping.Mapped(camera.OwnerId))
            {
                camera.OwnerId = UsersMapping.GetMapping(camera.OwnerId);
            }

            using (SqlCommand command = CreateInsertSqlCommandForCamerasData(connection, camera))
            {
                // The new camera id is checked but not recorded in any mapping.
                int cameraId = (int)command.ExecuteScalar();

                if (cameraId < 0)
                {
                    throw new Exception(String.Format("Failed to insert camera: {0}", camera.SerialNo));
                }
            }
        }

        protected virtual SqlCommand CreateInsertSqlCommandForCamerasData(SqlConnection connection, Camera camera)
        {
            SqlCommand command = connection.CreateCommand();
            command.CommandText = String.Format("INSERT INTO [{0}] (serialNo, ownerId, publicKey) " +
                                           "OUTPUT INSERTED.cameraId VALUES (@serialNo, @ownerId, @publicKey)", "cameras");

            command.Parameters.Add(CreateParameter("@serialNo", SqlDbType.VarChar, 50, camera.SerialNo));
            command.Parameters.Add(CreateParameter("@ownerId", SqlDbType.Int, camera.OwnerId));
            // The key is sent as binary from PublicKeyData through an Image parameter.
            command.Parameters.Add(CreateParameter("@publicKey", SqlDbType.Image, camera.PublicKeyData));

            return command;
        }

        protected virtual void WriteCategoryData(SqlConnection connection, Category category)
        {

            using (SqlCommand command = CreateInsertSqlCommandForCategoryData(connection, category))
            {
                int categoryId = (int)command.ExecuteScalar();

                if (categoryId < 0)
                {
                    throw new Exception(String.Format("Failed to insert category: {0}", category.CategoryName));
                }

                // Pairs the exported and new category ids; WriteFileData uses this pair to
                // translate each file's category before linking it.
                CategoriesMapping.Add(category.CategoryId, categoryId);
            }
        }

        protected virtual SqlCommand CreateInsertSqlCommandForCategoryData(SqlConnection connection, Category category)
        {
            SqlCommand command = connection.CreateCommand();
            command.CommandText = String.Format("INSERT INTO [{0}] (categoryName) " +
                                           "OUTPUT INSERTED.categoryId VALUES (@categoryName)", "categories");

            command.Parameters.Add(CreateParameter("@categoryName", SqlDbType.VarChar, 100, category.CategoryName));

            return command;
        }

        protected virtual void WriteFilePath(SqlConnection connection, Tables.Entities.File file)
        {
            using (SqlCommand command = connection.CreateCommand())
            {
                // fileId is given explicitly rather than generated, so this row can only be
                // written after the files insert has set the new id.
                command.CommandText = String.Format("INSERT INTO [{0}] (fileId, fileName) VALUES (@fileId, @filePath)", "fsengine_files");

                command.Parameters.Add(CreateParameter("@fileId", SqlDbType.Int, file.FileId));
                command.Parameters.Add(CreateParameter("@filePath", SqlDbType.VarChar, 100, file.FilePath));

                // ExecuteNonQuery returns the number of rows affected; zero ends this file's
                // import with an exception.
                if (command.ExecuteNonQuery() == 0)
                {
                    throw new Exception("Filed to add file to 'fsengine_files' table!");
                }
            }
        }

        protected virtual void WriteFileCategory(SqlConnection connection, Tables.Entities.File file)
        {
            // -1 marks a file without a category, and then no link row is written.
            if (file.FileCategoryId != -1)
            {
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = String.Format("INSERT INTO [{0}] (fileId, categoryId) VALUES (@fileId, @categoryId)", "fileCategories");

                    command.Parameters.Add(CreateParameter("@fileId", SqlDbType.Int, file.FileId));
                    command.Parameters.Add(CreateParameter("@categoryId", SqlDbType.Int, file.FileCategoryId));

                    // Unlike the path insert, a failed category link is only logged, and the
                    // file's import goes on.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        Log.Error(String.Format("Error while setting file category (fileId = {0}) occured.", file.FileId));
                    }
                }
            }
        }

        protected virtual void WriteFileData(SqlConnection connection, Tables.Entities.File file)
        {
            // The three id translations run before the insert command is built, so the new ids end
            // up in the files row; unmapped storage and category ids pass through unchanged.
            if (UsersMapping.Mapped(file.OwnerId))
            {
                file.OwnerId = UsersMapping.GetMapping(file.OwnerId);
            }
            else
            {
                // A missing owner mapping is logged, but the file is still inserted with its
                // exported owner id.
                Log.Error("File owner's ID was not mapped (ownerId = {0}).", file.OwnerId);
            }

            if (StoragesMapping.Mapped(file.StorageId))
            {
                file.StorageId = StoragesMapping.GetMapping(file.StorageId);
            }

            if (CategoriesMapping.Mapped(file.FileCategoryId))
            {
                file.FileCategoryId = CategoriesMapping.GetMapping(file.FileCategoryId);
            }

            using (SqlCommand command = CreateInsertSqlCommandForFileData(connection, file))
            {
                int fileId = (int)command.ExecuteScalar();

                // A zero id stops the import here, before the path and category rows are written.
                if (fileId == 0)
                {
                    throw new Exception("Filed to add file to 'files' table!");
                }

                // The new identity replaces the exported id on the entity, because WriteFilePath
                // and WriteFileCategory read file.FileId and must link to the row just inserted.
                file.FileId = fileId;
            }
            
            WriteFilePath(connection, file);
            WriteFileCategory(connection, file);
        }

        protected virtual SqlCommand CreateInsertSqlCommandForFileData(SqlConnection connection, Tables.Entities.File file)
        {
            SqlCommand command = connection.CreateCommand();
            command.CommandText = String.Format("INSERT INTO [{0}] (storageId, ownerId, keepForever, creationDate, signature, signatureValid, fileName, comments, duration, recordedDate) " +
                                                       "OUTPUT INSERTED.fileId VALUES (@storageId, @ownerId, @keepForever, @creationDate, @signature, @signatureValid, @fileName, @comments, @duration, @recordedDate)", "files");

            command.Parameters.Add(CreateParameter("@storageId", SqlDbType.Int, file.StorageId));
            command.Parameters.Add(CreateParameter("@ownerId", SqlDbType.Int, file.OwnerId));
            command.Parameters.Add(CreateParameter("@keepForever", SqlDbType.Bit, file.KeepForever ? 1 : 0));
            // Dates go out as "s"-pattern strings, like the event timestamp; Duration and
            // RecordedDate go through SetNullableDate so that a missing value becomes SQL NULL.
            command.Parameters.Add(CreateParameter("@creationDate", SqlDbType.DateTime, file.CreationDate.ToString("s")));            
            command.Parameters.Add(CreateParameter("@signature", SqlDbType.Image, file.SignatureData));           
            command.Parameters.Add(CreateParameter("@signatureValid", SqlDbType.Int, file.SignatureValid));
            command.Parameters.Add(CreateParameter("@fileName", SqlDbType.NText, file.FileName));
            command.Parameters.Add(CreateParameter("@comments", SqlDbType.NText, file.Comments));
            command.Parameters.Add(CreateParameter("@duration", SqlDbType.DateTime, SetNullableDate(file.Duration)));
            command.Parameters.Add(CreateParameter("@recordedDate", SqlDbType.DateTime, SetNullableDate(file.RecordedDate)));

            return command;
        }

        /// <summary>
        /// Converts an optional date for a DateTime parameter: no value gives DBNull.Value, so a
        /// file with no Duration gets NULL in that column, and a value gives its "s"-pattern text.
        /// </summary>
        protected object SetNullableDate(DateTime? dateTime)
        {
            object result = DBNull.Value;
            if (dateTime.HasValue)
            {
                result = dateTime.Value.ToString("s");
            }

            return result;
        }

        #endregion
    }
}
