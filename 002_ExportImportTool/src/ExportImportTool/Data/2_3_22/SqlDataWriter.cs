/*
 * Inserts a camera's serial number, owner, public key and password through named parameters.
 * OUTPUT INSERTED.cameraId makes ExecuteScalar return the id the database stores for the new row.
 */
using System.Data.SqlClient;
using System.Data;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_3_22
{
	class SqlDataWriter : _2_2_22.SqlDataWriter
	{
		protected override SqlCommand CreateInsertSqlCommandForCamerasData(SqlConnection connection, Camera camera)
		{
			SqlCommand command = connection.CreateCommand();

			command.CommandText = string.Format("INSERT INTO [{0}] (serialNo, ownerId, publicKey, password) OUTPUT INSERTED.cameraId VALUES (@serialNo, @ownerId, @publicKey, @password)", "cameras");

			// The varchar lengths 50 and 40 set the declared parameter sizes. The public key bytes
			// are bound as an image value.
			command.Parameters.Add(CreateParameter("@serialNo", SqlDbType.VarChar, 50, camera.SerialNo));
			command.Parameters.Add(CreateParameter("@ownerId", SqlDbType.Int, camera.OwnerId));
			command.Parameters.Add(CreateParameter("@publicKey", SqlDbType.Image, camera.PublicKeyData));
			command.Parameters.Add(CreateParameter("@password", SqlDbType.VarChar, 40, camera.Password));

			return command;
		}
	}
}
