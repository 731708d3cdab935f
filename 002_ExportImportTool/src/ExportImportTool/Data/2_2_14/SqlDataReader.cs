/*
 * Extends the _2_2_8 SQL reader with the lockdown flags. Users gain ViewLockdownVideos and files
 * gain LockdownVideos, each read after the base has filled the other fields. The files query is
 * replaced so that the extra column is there to read.
 */
using System.Data.SqlClient;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_2_14
{
	public class SqlDataReader : _2_2_8.SqlDataReader
	{
		protected override User ReadUserTableData(System.Data.SqlClient.SqlDataReader reader)
		{
			User user = base.ReadUserTableData(reader);
			user.ViewLockdownVideos = reader.GetBoolean(9);
			return user;
		}

		protected override File ReadFileTableData(System.Data.SqlClient.SqlDataReader reader)
		{
			File file = base.ReadFileTableData(reader);

			// Ordinal 13 is f.[lockdownVideos] in the SELECT of CreateFilesSqlCommand below.
			// Counting from fileId at 0, filePath is 11, fileCategory is 12 and this flag is 13.
			file.LockdownVideos = reader.GetBoolean(13);
			
			return file;
		}

		protected override void CreateFilesSqlCommand(SqlCommand command)
		{
			command.CommandText = "SELECT f.[fileId], f.[storageId], f.[ownerId], f.[keepForever], f.[creationDate], f.[signature], f.[signatureValid], f.[fileName], f.[comments], f.[duration], f.[recordedDate], fe.[fileName] as [filePath], fc.[categoryId] as [fileCategory], f.[lockdownVideos] FROM [files] f LEFT JOIN [fsengine_files] fe ON f.fileId = fe.fileId LEFT JOIN [fileCategories] fc ON f.fileId = fc.fileId";
		}
	}
}
