/*
 * Cloud account record with plain properties for a user token, an access key pair, a bucket prefix
 * and a computer name; its entity name is "CloudAccount".
 */
namespace ExportImportTool.Tables.Entities
{
    public class CloudAccount : Entity
    {
        private int cloudAccountId;
        private string userToken;
        private string accessKeyId;
        private string secretAccessKey;
        private string bucketPrefix;
        private string fullComputerName;

        public int CloudAccountId { get => cloudAccountId; set => cloudAccountId = value; }
        public string UserToken { get => userToken; set => userToken = value; }
        public string AccessKeyId { get => accessKeyId; set => accessKeyId = value; }
        public string SecretAccessKey { get => secretAccessKey; set => secretAccessKey = value; }
        public string BucketPrefix { get => bucketPrefix; set => bucketPrefix = value; }
        public string FullComputerName { get => fullComputerName; set => fullComputerName = value; }

        /// <summary>
        /// A constant, so TableFactory can use the name without an instance; GetEntityName returns
        /// the same value.
        /// </summary>
        public const string EntityName = "CloudAccount";

        public override string GetEntityName()
        {
            return EntityName;
        }
    }
}
