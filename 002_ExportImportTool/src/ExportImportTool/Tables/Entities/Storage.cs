/*
 * Plain entity for a storage record with its identifier, name and local flag; GetEntityName
 * reports the constant "Storage" for every instance.
 */
namespace ExportImportTool.Tables.Entities
{
    public class Storage : Entity
    {
        private string storageName;
        private int storageId;
        private bool isStorageLocal;

        public bool IsStorageLocal { get => isStorageLocal; set => isStorageLocal = value; }
        public int StorageId { get => storageId; set => storageId = value; }
        public string StorageName { get => storageName; set => storageName = value; }

        public const string EntityName = "Storage";

        public override string GetEntityName()
        {
            return EntityName;
        }
    }
}
