/*
 * User id map; Mapping<UsersMapping> has a static dictionary of its own.
 */
namespace ExportImportTool.Tables.Mappings
{
    public sealed class UsersMapping : Mapping<UsersMapping>
    {
    }
}
