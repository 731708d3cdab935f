/*
 * Declares a callback signature taking a message format and any number of arguments.
 */
namespace ExportImportTool.Synchronization
{
    public delegate void ReportDelegate(string messageFormat, params object[] args);
}
