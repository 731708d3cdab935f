/*
 * Extends the SQL reader with a cloudAccount table and with local-storage flags on files and
 * storages. Each table-specific override tests the table name, handles cloudAccount itself and
 * passes every other table to the _2_2_14 reader. When an existing row is looked up in the target,
 * storages are matched by locality. A local storage is found by the default storage path, a
 * non-local one only by isStorageLocal=0. When a storage is mapped, the pair is reported and added
 * to Tables.Mappings.StoragesMapping before the base mapping runs.
 */
using System;
using System.Data.SqlClient;
using ExportImportTool.Synchronization;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_2_22
{
	public class SqlDataReader : _2_2_14.SqlDataReader
	{
		const string searchCloudAccountIdSql = "SELECT cloudAccountId FROM {0}";
		const string searchDefaultStorageIdSql = "SELECT storageId FROM {0} WHERE storageName=@storageName";
		/// <summary>
		/// Used for non-local storages. Any row with isStorageLocal=0 matches, whatever its name.
		/// </summary>
		const string searchNonLocalStorageId = "SELECT storageId FROM {0} WHERE isStorageLocal=0";
		/// <summary>
		/// Report format with a leading tab. For example, exported storage 3 mapped to id 7 prints
		/// "Storage 3 mapped to 7".
		/// </summary>
		const string storageMappingMessage = "\tStorage {0} mapped to {1}";
		const string getCloudAccountIndexesSql = "SELECT [cloudAccountId] FROM {0}";

		protected override void ModifyIndexesCommand(SqlCommand command, string tableName, DateFilter dateFilter)
		{
			if (tableName == "cloudAccount")
			{
				// dateFilter is not applied to cloudAccount, so every id is selected.
				command.CommandText = string.Format(getCloudAccountIndexesSql, tableName);
			}
			else
			{
				base.ModifyIndexesCommand(command, tableName, dateFilter);
			}
		}

		protected override void ModifyEntitiesCommand(string tableName, SqlCommand command, DateFilter dateFilter)
		{
			if (tableName == "cloudAccount")
			{
				command.CommandText = string.Format(getAllEntitiesSql, tableName);
			}
			else
			{
				base.ModifyEntitiesCommand(tableName, command, dateFilter);
			}
		}

		protected override Entity ReadEntityTableData(System.Data.SqlClient.SqlDataReader reader, string tableName)
		{
			if (tableName == "cloudAccount")
			{
				return ReadCloudAccount(reader);
			}
			else
			{
				return base.ReadEntityTableData(reader, tableName);
			}
		}

		protected override void SetBoundariesCommand(string tableName, SqlCommand command, int start, int finish, DateFilter dateFilter)
		{
			if (tableName == "cloudAccount")
			{
				// Appended to the text already set for the table. BETWEEN is inclusive, so start 1
				// and finish 100 add " where [cloudAccountId] between 1 and 100" and cover ids 1
				// through 100.
				command.CommandText += string.Format(" where [cloudAccountId] between {0} and {1}", start, finish);
			}
			else
			{
				base.SetBoundariesCommand(tableName, command, start, finish, dateFilter);
			}
		}

		protected override void SearchEntityIdCommand(SqlCommand command, string tableName, Entity entity)
		{
			switch (tableName)
			{
				case "cloudAccount": command.CommandText = String.Format(searchCloudAccountIdSql, tableName);
					return;
				case "storages":
					// A local storage is searched by a name equal to ServerSettings' default
					// storage path. A non-local one leaves the switch and gets the
					// isStorageLocal=0 query below.
					Storage storage = entity as Storage;
					if (storage.IsStorageLocal)
					{
						command.CommandText = String.Format(searchDefaultStorageIdSql, tableName);
						command.Parameters.AddWithValue("@storageName", ServerSettings.GetDefaultStoragePath());
						return;
					}
					// break rather than return, so the non-local case reaches the final
					// assignment.
					break;
				default:
					base.SearchEntityIdCommand(command, tableName, entity);
					return;
			}
			
			command.CommandText = String.Format(searchNonLocalStorageId, tableName);
		}

		protected override void UpdateEntityMapping(Entity entity, int entityId, ReportDelegate reportDelegate)
		{
			Storage storage = entity as Storage;
			if (storage != null)
			{
				// Reports the pair first, then records the exported StorageId against the id found
				// in the target.
				reportDelegate(storageMappingMessage, storage.StorageId, entityId);
				Tables.Mappings.StoragesMapping.Add(storage.StorageId, entityId);
			}
			// The base runs for every entity, storages included.
			base.UpdateEntityMapping(entity, entityId, reportDelegate);
		}

		protected virtual CloudAccount ReadCloudAccount(System.Data.SqlClient.SqlDataReader reader)
		{
			// Reads columns by position 0 to 5, so the cloudAccount query must return them in this
			// order. GetString throws if any of these columns is NULL.
			return new CloudAccount()
			{
				CloudAccountId = reader.GetInt32(0),
				UserToken = reader.GetString(1),
				AccessKeyId = reader.GetString(2),
				SecretAccessKey = reader.GetString(3),
				BucketPrefix = reader.GetString(4),
				FullComputerName = reader.GetString(5),
			};
		}

		protected override File ReadFileTableData(System.Data.SqlClient.SqlDataReader reader)
		{
			File file = base.ReadFileTableData(reader);
			// Ordinal 14 is f.[isVideoLocal], the last column of the query below, right after
			// lockdownVideos at 13.
			file.IsVideoLocal = reader.GetBoolean(14);
			return file;
		}

		protected override void CreateFilesSqlCommand(SqlCommand command)
		{
			command.CommandText = "SELECT f.[fileId], f.[storageId], f.[ownerId], f.[keepForever], f.[creationDate], f.[signature], f.[signatureValid], f.[fileName], f.[comments], f.[duration], f.[recordedDate], fe.[fileName] as [filePath], fc.[categoryId] as [fileCategory], f.[lockdownVideos], f.[isVideoLocal] FROM [files] f LEFT JOIN [fsengine_files] fe ON f.fileId = fe.fileId LEFT JOIN [fileCategories] fc ON f.fileId = fc.fileId";
		}

		protected override Storage ReadStoragesTableData(System.Data.SqlClient.SqlDataReader reader)
		{
			var storage = base.ReadStoragesTableData(reader);
			// Column 2 is read as the isStorageLocal flag after the base has built the storage.
			storage.IsStorageLocal = reader.GetBoolean(2);
			return storage;
		}
	}
}
