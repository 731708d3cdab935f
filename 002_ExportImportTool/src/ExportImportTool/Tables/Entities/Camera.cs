/*
 * Camera record with plain properties; the public key is held as hex text, and PublicKeyData
 * decodes it to bytes.
 */
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace ExportImportTool.Tables.Entities
{
    public class Camera : Entity
    {
        private int cameraId;
        private string serialNo;
        private int ownerId;
        private string publicKey;
        private string password;

        public int CameraId { get => cameraId; set => cameraId = value; }
        public string SerialNo { get => serialNo; set => serialNo = value; }
        public int OwnerId { get => ownerId; set => ownerId = value; }
        public string PublicKey { get => publicKey ?? string.Empty; set => publicKey = value; }
        /// <summary>
        /// "0A1B" gives {0x0A, 0x1B}; a null key reads as empty and gives an empty array, while
        /// non-hex text makes Parse throw.
        /// </summary>
        public byte[] PublicKeyData => SoapHexBinary.Parse(PublicKey).Value;
        public string Password { get => password; set => password = value; }

        public const string EntityName = "Camera";

        public override string GetEntityName()
        {
            return EntityName;
        }
    }
}
