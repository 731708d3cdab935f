/*
 * Builds the files insert, now including caseNumber, and returns the generated fileId through the
 * OUTPUT clause.
 */
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables.Entities;
using File = ExportImportTool.Tables.Entities.File;

namespace ExportImportTool.Data._3_0_3
{
    internal class SqlDataWriter : _2_4_27.SqlDataWriter
    {
        #region SqlDataWriter Members

        /// <summary>
        /// Replaces the inherited file insert in full and returns the command without running it.
        /// Every file column must appear in the column list, the VALUES list and the parameters,
        /// all kept in the same order.
        /// </summary>
        protected override SqlCommand CreateInsertSqlCommandForFileData(SqlConnection connection, File file)
        {
            SqlCommand result = connection.CreateCommand();
            result.CommandText = string.Format(
                "INSERT INTO [{0}] (storageId, ownerId, keepForever, creationDate, signature, signatureValid, fileName, comments, duration, recordedDate, lockdownVideos, isVideoLocal, caseNumber) " +
                "OUTPUT INSERTED.fileId VALUES (@storageId, @ownerId, @keepForever, @creationDate, @signature, @signatureValid, @fileName, @comments, @duration, @recordedDate, @lockdownVideos, @isVideoLocal, @caseNumber)", "files");

            // Storage and owner ids are bound as plain integers. The row they refer to must
            // already exist in the target database under that id.
            result.Parameters.Add(CreateParameter("@storageId", System.Data.SqlDbType.Int, file.StorageId)); 
            result.Parameters.Add(CreateParameter("@ownerId", System.Data.SqlDbType.Int, file.OwnerId));
            result.Parameters.Add(CreateParameter("@keepForever", System.Data.SqlDbType.Bit, file.KeepForever ? 1 : 0));
            // The creation date is sent as a sortable yyyy-MM-ddTHH:mm:ss string, which the server
            // converts to DateTime. Fractions of a second are dropped.
            result.Parameters.Add(CreateParameter("@creationDate", System.Data.SqlDbType.DateTime, file.CreationDate.ToString("s")));
            // The signature bytes go as an Image parameter with no size limit.
            result.Parameters.Add(CreateParameter("@signature", System.Data.SqlDbType.Image, file.SignatureData));
            result.Parameters.Add(CreateParameter("@signatureValid", System.Data.SqlDbType.Int, file.SignatureValid));
            // File name, comments and case number are bound as NText with no length given.
            result.Parameters.Add(CreateParameter("@fileName", System.Data.SqlDbType.NText, file.FileName));
            result.Parameters.Add(CreateParameter("@comments", System.Data.SqlDbType.NText, file.Comments));
            // Duration and recorded date are passed through SetNullableDate before binding, in
            // contrast to the creation date.
            result.Parameters.Add(CreateParameter("@duration", System.Data.SqlDbType.DateTime, SetNullableDate(file.Duration)));
            result.Parameters.Add(CreateParameter("@recordedDate", System.Data.SqlDbType.DateTime, SetNullableDate(file.RecordedDate)));
            result.Parameters.Add(CreateParameter("@lockdownVideos", System.Data.SqlDbType.Bit, file.LockdownVideos ? 1 : 0));
            result.Parameters.Add(CreateParameter("@isVideoLocal", System.Data.SqlDbType.Bit, file.IsVideoLocal ? 1 : 0));
            result.Parameters.Add(CreateParameter("@caseNumber", System.Data.SqlDbType.NText, file.CaseNumber));

            return result;
        }

        #endregion
    }
}
