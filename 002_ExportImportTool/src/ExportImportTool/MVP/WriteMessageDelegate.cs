/*
 * Delegate for composite-format messages: a format string plus arguments, the same shape
 * String.Format takes.
 */
namespace ExportImportTool.MVP
{
    public delegate void WriteMessageDelegate(string messageFormat, params object[] param);
}
