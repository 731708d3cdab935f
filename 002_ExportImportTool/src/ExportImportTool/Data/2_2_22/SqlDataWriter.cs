/*
 * Writes storages, cloud accounts and files into the target SQL Server database. EntityToSql
 * dispatches on the GetEntityName string. Storage and CloudAccount rows are inserted here, and
 * every other entity goes to the _2_2_14 writer. Each insert uses OUTPUT INSERTED so that
 * ExecuteScalar returns the new row's id. For a storage, that id is added to
 * Tables.Mappings.StoragesMapping against the exported StorageId. For a cloud account, it is only
 * compared with zero. The file insert repeats the _2_2_14 columns and adds isVideoLocal.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ExportImportTool.Synchronization;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_2_22
{
	public class SqlDataWriter : _2_2_14.SqlDataWriter
	{
		protected override void EntityToSql(SqlConnection connection, Entity entity)
		{
			switch (entity.GetEntityName())
			{
				case "Storage":
					// The name string, not the runtime type, picks the branch, so an entity must
					// report "Storage" or "CloudAccount" to be written here.
					WriteStorageData(connection, entity as Storage);
					return;
				case "CloudAccount":
					WriteCloudAccountData(connection, entity as CloudAccount);
					return;
				default:
					base.EntityToSql(connection, entity);
					return;
			}
		}

		protected virtual void WriteStorageData(SqlConnection connection, Storage storage)
		{
			using (SqlCommand command = CreateInsertSqlCommandForStorage(connection, storage))
			{
				// ExecuteScalar returns the first column of the first row, which is the OUTPUT
				// storageId here. The unboxing cast requires an int and throws on null or any
				// other type.
				int storageId = (int)command.ExecuteScalar();
				if (storageId < 0)
				{
					throw new Exception(String.Format("Failed to insert storage: {0}", storage.StorageName));
				}

				// Maps the exported id to the id the target stored. For example, exported storage
				// 3 inserted as 7 adds 3 -> 7.
				Tables.Mappings.StoragesMapping.Add(storage.StorageId, storageId);
			}
		}

		protected virtual SqlCommand CreateInsertSqlCommandForStorage(SqlConnection connection, Storage storage)
		{
			SqlCommand command = connection.CreateCommand();
			// Only storageName and isStorageLocal are supplied. storageId is whatever the database
			// stores, returned through OUTPUT.
			command.CommandText = String.Format("INSERT INTO [{0}] (storageName, isStorageLocal) OUTPUT INSERTED.storageId VALUES (@storageName, @isStorageLocal)", "storages");
			command.Parameters.Add(CreateParameter("@storageName", System.Data.SqlDbType.NVarChar, storage.StorageName));
			command.Parameters.Add(CreateParameter("@isStorageLocal", System.Data.SqlDbType.NVarChar, storage.IsStorageLocal));
			return command;
		}

		protected virtual void WriteCloudAccountData(SqlConnection connection, CloudAccount cloudAccountEntry)
		{
			using (SqlCommand cloudAccountCommand = connection.CreateCommand())
			{
				cloudAccountCommand.CommandText = String.Format("INSERT INTO [{0}] (userToken, accessKeyId, secretAccessKey, bucketPrefix, fullComputerName) OUTPUT INSERTED.cloudAccountId VALUES (@userToken, @accessKeyId, @secretAccessKey, @bucketPrefix, @fullComputerName)", "cloudAccount");
				// userToken is bound without an explicit size, unlike the four other strings.
				cloudAccountCommand.Parameters.Add(CreateParameter("@userToken", SqlDbType.NVarChar, cloudAccountEntry.UserToken));
				cloudAccountCommand.Parameters.Add(CreateParameter("@accessKeyId", SqlDbType.NVarChar, 50, cloudAccountEntry.AccessKeyId));
				cloudAccountCommand.Parameters.Add(CreateParameter("@secretAccessKey", SqlDbType.NVarChar, 100, cloudAccountEntry.SecretAccessKey));
				cloudAccountCommand.Parameters.Add(CreateParameter("@bucketPrefix", SqlDbType.NVarChar, 100, cloudAccountEntry.BucketPrefix));
				cloudAccountCommand.Parameters.Add(CreateParameter("@fullComputerName", SqlDbType.NVarChar, 100, cloudAccountEntry.FullComputerName));

				// The returned cloudAccountId is only checked for being negative. It is neither
				// kept nor mapped.
				if ((int)cloudAccountCommand.ExecuteScalar() < 0)
				{
					throw new Exception(String.Format("Failed to insert event: {0}", cloudAccountEntry.AccessKeyId));
				}
			}
		}

		protected override SqlCommand CreateInsertSqlCommandForFileData(SqlConnection connection, File file)
		{
			SqlCommand command = connection.CreateCommand();

			command.CommandText = String.Format
			(
				"INSERT INTO [{0}] (storageId, ownerId, keepForever, creationDate, signature, signatureValid, fileName, comments, duration, recordedDate, lockdownVideos, isVideoLocal) " +
				"OUTPUT INSERTED.fileId " +
				"VALUES (@storageId, @ownerId, @keepForever, @creationDate, @signature, @signatureValid, @fileName, @comments, @duration, @recordedDate, @lockdownVideos, @isVideoLocal)",
				"files"
			);

			// The same parameters as _2_2_14 plus @isVideoLocal. The twelve columns and the twelve
			// VALUES entries must stay in matching order.
			command.Parameters.Add(CreateParameter("@storageId", SqlDbType.Int, file.StorageId));
			command.Parameters.Add(CreateParameter("@ownerId", SqlDbType.Int, file.OwnerId));
			command.Parameters.Add(CreateParameter("@keepForever", SqlDbType.Bit, file.KeepForever ? 1 : 0));
			// creationDate is sent as "s"-formatted text. Duration and RecordedDate are passed
			// through SetNullableDate.
			command.Parameters.Add(CreateParameter("@creationDate", SqlDbType.DateTime, file.CreationDate.ToString("s")));
			command.Parameters.Add(CreateParameter("@signature", SqlDbType.Image, file.SignatureData));
			command.Parameters.Add(CreateParameter("@signatureValid", SqlDbType.Int, file.SignatureValid));
			command.Parameters.Add(CreateParameter("@fileName", SqlDbType.NText, file.FileName));
			command.Parameters.Add(CreateParameter("@comments", SqlDbType.NText, file.Comments));
			command.Parameters.Add(CreateParameter("@duration", SqlDbType.DateTime, SetNullableDate(file.Duration)));
			command.Parameters.Add(CreateParameter("@recordedDate", SqlDbType.DateTime, SetNullableDate(file.RecordedDate)));
			command.Parameters.Add(CreateParameter("@lockdownVideos", SqlDbType.Bit, file.LockdownVideos ? 1 : 0));
			command.Parameters.Add(CreateParameter("@isVideoLocal", SqlDbType.Bit, file.IsVideoLocal ? 1 : 0));

			return command;
		}
	}
}
