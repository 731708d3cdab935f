/*
 * Delegate for progress notifications, in the sender-plus-arguments event form, carrying
 * ProgressEventArgs.
 */
namespace ExportImportTool.MVP
{
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
