/*
 * Builds the INSERT commands that write users and files, lockdown flags included, into SQL Server.
 * Each command ends its column list with OUTPUT INSERTED, so running it with ExecuteScalar yields
 * the id the database stored for the new row. The commands are returned unexecuted, with their
 * parameters bound, for the caller to run and dispose. Only the command text and the parameter
 * list differ from the _2_2_8 writer; both must stay aligned column for column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using ExportImportTool.Synchronization;
using ExportImportTool.Tables.Entities;


namespace ExportImportTool.Data._2_2_14
{
	public class SqlDataWriter : _2_2_8.SqlDataWriter
	{
		protected override SqlCommand CreateInsertSqlCommandForUser(SqlConnection connection, User user)
		{
			SqlCommand command = connection.CreateCommand();
			// The table name is formatted into the text, but every column value goes through a
			// named parameter. Each @name in VALUES needs a matching Parameters entry, or SQL
			// Server rejects the command.
			command.CommandText = String.Format("INSERT INTO [{0}] (role, login, password, name, storageName, active, forceToChangePassword, allowViewAllVideos, viewLockdownVideos) OUTPUT INSERTED.userId VALUES (@role, @login, @password, @userName, @storageName, @active, @forceToChangePassword, @allowViewAllVideos, @viewLockdownVideos)", "users");
			command.Parameters.Add(CreateParameter("@role", SqlDbType.Int, user.Role));
			// The sizes 50 and 40 set the declared parameter lengths for these varchar values.
			command.Parameters.Add(CreateParameter("@login", SqlDbType.VarChar, 50, user.Login));
			command.Parameters.Add(CreateParameter("@password", SqlDbType.VarChar, 40, user.Password));
			command.Parameters.Add(CreateParameter("@userName", SqlDbType.NVarChar, 50, user.Name));
			command.Parameters.Add(CreateParameter("@storageName", SqlDbType.NVarChar, 512, user.StorageName));
			// Bit columns take 1 for true and 0 for false.
			command.Parameters.Add(CreateParameter("@active", SqlDbType.Bit, user.Active ? 1 : 0));
			command.Parameters.Add(CreateParameter("@forceToChangePassword", SqlDbType.Bit, user.ForceToChangePassword ? 1 : 0));
			command.Parameters.Add(CreateParameter("@allowViewAllVideos", SqlDbType.Bit, user.AllowViewAllVideos ? 1 : 0));
			command.Parameters.Add(CreateParameter("@viewLockdownVideos", SqlDbType.Bit, user.ViewLockdownVideos ? 1 : 0));
			return command;
		}

		protected override SqlCommand CreateInsertSqlCommandForFileData(SqlConnection connection, File file)
		{
			SqlCommand command = connection.CreateCommand();

			command.CommandText = String.Format
			(
				"INSERT INTO [{0}] (storageId, ownerId, keepForever, creationDate, signature, signatureValid, fileName, comments, duration, recordedDate, lockdownVideos) " +
				"OUTPUT INSERTED.fileId " +
				"VALUES (@storageId, @ownerId, @keepForever, @creationDate, @signature, @signatureValid, @fileName, @comments, @duration, @recordedDate, @lockdownVideos)",
				"files"
			);

			command.Parameters.Add(CreateParameter("@storageId", SqlDbType.Int, file.StorageId));
			command.Parameters.Add(CreateParameter("@ownerId", SqlDbType.Int, file.OwnerId));
			command.Parameters.Add(CreateParameter("@keepForever", SqlDbType.Bit, file.KeepForever ? 1 : 0));
			// CreationDate is sent as text in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss). SQL
			// Server reads this ISO 8601 form the same way under any language setting. Fractional
			// seconds are dropped.
			command.Parameters.Add(CreateParameter("@creationDate", SqlDbType.DateTime, file.CreationDate.ToString("s")));
			command.Parameters.Add(CreateParameter("@signature", SqlDbType.Image, file.SignatureData));
			command.Parameters.Add(CreateParameter("@signatureValid", SqlDbType.Int, file.SignatureValid));
			command.Parameters.Add(CreateParameter("@fileName", SqlDbType.NText, file.FileName));
			command.Parameters.Add(CreateParameter("@comments", SqlDbType.NText, file.Comments));
			command.Parameters.Add(CreateParameter("@duration", SqlDbType.DateTime, SetNullableDate(file.Duration)));
			command.Parameters.Add(CreateParameter("@recordedDate", SqlDbType.DateTime, SetNullableDate(file.RecordedDate)));
			// lockdownVideos is eleventh in both the column list and the VALUES list, which keeps
			// the two aligned.
			command.Parameters.Add(CreateParameter("@lockdownVideos", SqlDbType.Bit, file.LockdownVideos ? 1 : 0));

			return command;
		}
	}
}
