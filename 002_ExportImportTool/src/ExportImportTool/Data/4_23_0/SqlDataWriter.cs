/*
 * Replaces the files insert of the _4_18_7 writer with a fifteen-column insert that also stores
 * the camera serial number. Like the method it overrides, it returns the command unexecuted. The
 * caller runs it, reads the fileId from the OUTPUT clause and disposes it.
 */
using System.Data;
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_23_0
{
    internal class SqlDataWriter : _4_18_7.SqlDataWriter
    {
        protected override SqlCommand CreateInsertSqlCommandForFileData(SqlConnection connection, File file)
        {
            SqlCommand command = connection.CreateCommand();
            // Fifteen columns are matched by position with fifteen parameters; a new column means
            // an entry in both lists here and a parameter below.
            command.CommandText = string.Format("INSERT INTO [{0}] (storageId, ownerId, keepForever, creationDate, signature, signatureValid, fileName, comments, duration, recordedDate, lockdownVideos, isVideoLocal, caseNumber, status, cameraSerialNumber) OUTPUT INSERTED.fileId VALUES (@storageId, @ownerId, @keepForever, @creationDate, @signature, @signatureValid, @fileName, @comments, @duration, @recordedDate, @lockdownVideos, @isVideoLocal, @caseNumber, @status, @cameraSerialNumber)", "files");

            command.Parameters.Add(CreateParameter("@storageId", SqlDbType.Int, file.StorageId));
            command.Parameters.Add(CreateParameter("@ownerId", SqlDbType.Int, file.OwnerId));
            command.Parameters.Add(CreateParameter("@keepForever", SqlDbType.Bit, (file.KeepForever ? 1 : 0)));
            // Sent as text in the sortable "s" pattern without fractional seconds, the same as in
            // the _4_18_7 insert.
            command.Parameters.Add(CreateParameter("@creationDate", SqlDbType.DateTime, file.CreationDate.ToString("s")));
            command.Parameters.Add(CreateParameter("@signature", SqlDbType.Image, file.SignatureData));
            command.Parameters.Add(CreateParameter("@signatureValid", SqlDbType.Int, file.SignatureValid));
            command.Parameters.Add(CreateParameter("@fileName", SqlDbType.NText, file.FileName));
            command.Parameters.Add(CreateParameter("@comments", SqlDbType.NText, file.Comments));
            command.Parameters.Add(CreateParameter("@duration", SqlDbType.DateTime, SetNullableDate(file.Duration)));
            command.Parameters.Add(CreateParameter("@recordedDate", SqlDbType.DateTime, SetNullableDate(file.RecordedDate)));
            command.Parameters.Add(CreateParameter("@lockdownVideos", SqlDbType.Bit, (file.LockdownVideos ? 1 : 0)));
            command.Parameters.Add(CreateParameter("@isVideoLocal", SqlDbType.Bit, (file.IsVideoLocal ? 1 : 0)));
            command.Parameters.Add(CreateParameter("@caseNumber", SqlDbType.NText, file.CaseNumber));
            command.Parameters.Add(CreateParameter("@status", SqlDbType.Int, file.Status));
            // The serial number is bound as NText, like caseNumber and the other free-text fields.
            command.Parameters.Add(CreateParameter("@cameraSerialNumber", SqlDbType.NText, file.CameraSerialNumber));
            return command;
        }

    }
}
