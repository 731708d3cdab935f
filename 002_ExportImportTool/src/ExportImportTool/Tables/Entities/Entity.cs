/*
 * Base of the record types, each giving its entity name through GetEntityName.
 */
namespace ExportImportTool.Tables.Entities
{
    public abstract class Entity
    {
        public abstract string GetEntityName();
    }
}
