/*
 * Extends the camera row reader of the 2_2_22 reader so that each camera also carries a password,
 * read as a string from column 4 of the result row.
 */
using System.Data.SqlClient;
using ExportImportTool.Data._2_2_22;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_3_22
{
    internal class SqlDataReader : _2_2_22.SqlDataReader
    {
        protected override Camera ReadCamerasTableData(System.Data.SqlClient.SqlDataReader reader)
        {
            Camera camera = base.ReadCamerasTableData(reader);

            try
            {
                camera.Password = reader.GetString(4);
            }
            catch (System.Exception)
            {
                // If reading that column throws for any reason, such as a null value or a row with
                // fewer columns, the camera gets an empty password.
                camera.Password = string.Empty;
            }

            return camera;
        }
    }
}
