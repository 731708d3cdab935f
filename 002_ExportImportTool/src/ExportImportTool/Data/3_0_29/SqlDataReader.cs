/*
 * Adds each category's retention period, read as a 32-bit integer from column 2 after the
 * inherited fields. GetInt32 throws if that value is null.
 */
using System.Data.SqlClient;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_29
{
    internal class SqlDataReader : _3_0_3.SqlDataReader
    {
        protected override Category ReadCategoryTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            Category category = base.ReadCategoryTableData(reader);
            category.RetentionPeriod = reader.GetInt32(2);
            return category;
        }
    }
}
