/*
 * Replaces the inherited category insert with one that also stores the retention period and
 * returns the generated category id through an OUTPUT clause.
 */
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_8;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_29
{
    internal class SqlDataWriter : _3_0_3.SqlDataWriter
    {
        protected override SqlCommand CreateInsertSqlCommandForCategoryData(SqlConnection connection, Category category)
        {
            SqlCommand result = connection.CreateCommand();
            // The OUTPUT clause returns the new categoryId as a single-row result, so running the
            // command yields the id.
            result.CommandText = string.Format("INSERT INTO [{0}] (categoryName, retentionPeriod) OUTPUT INSERTED.categoryId VALUES (@categoryName, @retentionPeriod)", "categories");
            result.Parameters.Add(CreateParameter("@categoryName", System.Data.SqlDbType.VarChar, 100, category.CategoryName));
            result.Parameters.Add(CreateParameter("@retentionPeriod", System.Data.SqlDbType.Int, 100, category.RetentionPeriod));
            return result;
        }
    }
}
