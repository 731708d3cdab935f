/*
 * Extends file reading with a case number. The files query is replaced so that it selects
 * caseNumber as its sixteenth column, and the row reader takes it from index 15.
 */
using System.Data.SqlClient;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_3
{
    internal class SqlDataReader : _2_4_27.SqlDataReader
    {
        protected override File ReadFileTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            File file = base.ReadFileTableData(reader);

            file.CaseNumber = GetString(reader, 15);

            return file;
        }

        protected override void CreateFilesSqlCommand(SqlCommand command)
        {
            // Both LEFT JOINs keep files that have no storage path or category, with those columns
            // left null. A file in several categories produces one row per category.
            command.CommandText =
                "SELECT f.[fileId], f.[storageId], f.[ownerId], f.[keepForever], f.[creationDate], f.[signature], f.[signatureValid], " +
                "f.[fileName], f.[comments], f.[duration], f.[recordedDate], fe.[fileName] as [filePath], fc.[categoryId] as [fileCategory], " +
                "f.[lockdownVideos], f.[isVideoLocal], f.[caseNumber] FROM [files] f LEFT JOIN [fsengine_files] fe ON f.fileId = fe.fileId " +
                "LEFT JOIN [fileCategories] fc ON f.fileId = fc.fileId";
        }
    }
}
