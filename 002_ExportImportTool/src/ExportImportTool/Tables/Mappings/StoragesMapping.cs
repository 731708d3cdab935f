/*
 * Storage id map, kept apart from the others by its own Mapping<T> static dictionary.
 */
namespace ExportImportTool.Tables.Mappings
{
    public sealed class StoragesMapping : Mapping<StoragesMapping>
    {
    }
}
