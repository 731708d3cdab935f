/*
 * Entity for one category row: numeric id, name and retention period, identified by the fixed
 * entity name "Category".
 */
namespace ExportImportTool.Tables.Entities
{
    public sealed class Category : Entity
    {
        private string categoryName;
        private int categoryId;
        private int retentionPeriod;

        public int CategoryId { get => categoryId; set => categoryId = value; }
        public string CategoryName { get => categoryName; set => categoryName = value; }
        public int RetentionPeriod { get => retentionPeriod; set => retentionPeriod = value; }

        public const string EntityName = "Category";

        /// <summary>
        /// Returns the constant, so every instance reports the same name.
        /// </summary>
        public override string GetEntityName()
        {
            return EntityName;
        }
    }
}
