/*
 * Replaces the files insert of the _3_9_0 writer with one that also stores status. The returned
 * command is not run here; when the caller runs it, its OUTPUT clause yields the generated fileId.
 */
using System.Data;
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_18_7
{
	internal class SqlDataWriter : _3_9_0.SqlDataWriter
    {
        protected override SqlCommand CreateInsertSqlCommandForFileData(SqlConnection connection, File file)
		{
			SqlCommand command = connection.CreateCommand();
			// Fourteen columns are matched by position with the fourteen parameters below, so a
			// change to one list needs the same change in the other.
			command.CommandText = string.Format("INSERT INTO [{0}] (storageId, ownerId, keepForever, creationDate, signature, signatureValid, fileName, comments, duration, recordedDate, lockdownVideos, isVideoLocal, caseNumber, status) OUTPUT INSERTED.fileId VALUES (@storageId, @ownerId, @keepForever, @creationDate, @signature, @signatureValid, @fileName, @comments, @duration, @recordedDate, @lockdownVideos, @isVideoLocal, @caseNumber, @status)", "files");

			command.Parameters.Add(SqlDataWriter.CreateParameter("@storageId", SqlDbType.Int, file.StorageId));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@ownerId", SqlDbType.Int, file.OwnerId));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@keepForever", SqlDbType.Bit, (file.KeepForever ? 1 : 0)));
			// The creation date is sent as text in the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss,
			// so fractional seconds are not sent.
			command.Parameters.Add(SqlDataWriter.CreateParameter("@creationDate", SqlDbType.DateTime, file.CreationDate.ToString("s")));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@signature", SqlDbType.Image, file.SignatureData));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@signatureValid", SqlDbType.Int, file.SignatureValid));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@fileName", SqlDbType.NText, file.FileName));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@comments", SqlDbType.NText, file.Comments));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@duration", SqlDbType.DateTime, SetNullableDate(file.Duration)));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@recordedDate", SqlDbType.DateTime, SetNullableDate(file.RecordedDate)));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@lockdownVideos", SqlDbType.Bit, (file.LockdownVideos ? 1 : 0)));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@isVideoLocal", SqlDbType.Bit, (file.IsVideoLocal ? 1 : 0)));
			command.Parameters.Add(SqlDataWriter.CreateParameter("@caseNumber", SqlDbType.NText, file.CaseNumber));
			// Status is bound as a plain Int with no conversion, unlike the Bit flags above, which
			// are turned into 1 or 0.
			command.Parameters.Add(SqlDataWriter.CreateParameter("@status", SqlDbType.Int, file.Status));

			return command;
		}
	}
}
