/*
 * Defines the two directions data can flow, export or import, with explicit numeric values.
 */
namespace ExportImportTool.Synchronization
{
    public enum DataflowDirection
    {
        Export = 0,
        Import = 1
    }
}
