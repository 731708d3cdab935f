/*
 * Extends the _4_18_7 reader so files rows also carry CameraSerialNumber, taken from
 * f.[cameraSerialNumber], the eighteenth selected column.
 */
using System.Data.SqlClient;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_23_0
{
    internal class SqlDataReader : _4_18_7.SqlDataReader
	{
        protected override File ReadFileTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            File file = base.ReadFileTableData(reader);
            // Read through the inherited GetString helper rather than reader.GetString; the select
            // below keeps this column last so ordinal 17 lines up.
            file.CameraSerialNumber = GetString(reader, 17);
            return file;
        }

        protected override void CreateFilesSqlCommand(SqlCommand command)
        {
            command.CommandText = "SELECT f.[fileId], f.[storageId], f.[ownerId], f.[keepForever], f.[creationDate], f.[signature], f.[signatureValid], f.[fileName], f.[comments], f.[duration], f.[recordedDate], fe.[fileName] as [filePath], fc.[categoryId] as [fileCategory], f.[lockdownVideos], f.[isVideoLocal], f.[caseNumber], f.[status], f.[cameraSerialNumber] FROM [files] f LEFT JOIN [fsengine_files] fe ON f.fileId = fe.fileId LEFT JOIN [fileCategories] fc ON f.fileId = fc.fileId";
        }
    }
}
