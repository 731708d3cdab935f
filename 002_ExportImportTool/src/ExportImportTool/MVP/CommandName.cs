/*
 * Lists the two commands the tool handles: database export and database import.
 */
namespace ExportImportTool.MVP
{
	public enum CommandName
	{
		ExportDatabase,
		ImportDatabase
	}
}
