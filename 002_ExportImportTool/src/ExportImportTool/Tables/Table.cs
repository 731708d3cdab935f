/*
 * Read-only pair of a table name and its records' entity name, fixed at construction.
 */
namespace ExportImportTool.Tables
{
    public class Table
    {
        private readonly string name;
        private readonly string entityName;

        public Table(string name, string entityName)
        {
            this.name = name;
            this.entityName = entityName;
        }

        public string Name { get => name; }
        public string EntityName { get => entityName; }
    }
}
