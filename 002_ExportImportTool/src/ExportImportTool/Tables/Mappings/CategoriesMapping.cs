/*
 * Category id map: as a distinct T it gets its own static dictionary in Mapping<T>.
 */
namespace ExportImportTool.Tables.Mappings
{
    public sealed class CategoriesMapping : Mapping<CategoriesMapping>
    {
    }
}
