/*
 * Mutable entity holding one file record's column values, named by the constant "File". Signature,
 * Comments and CaseNumber read back as empty strings when unset, while FileName, FilePath and
 * CameraSerialNumber can return null. The signature is kept as text and decoded to bytes only when
 * SignatureData is read.
 */
using System;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

namespace ExportImportTool.Tables.Entities
{
    public class File : Entity
    {
        private int fileId;
        private int storageId;
        private int ownerId;
        private bool keepForever;
        private bool lockdownVideos;
        private DateTime creationDate;
        private string signature;
        private int signatureValid;
        private string fileName;
        private string comments;
        /// <summary>
        /// Nullable, so a record with no stored duration stays null rather than DateTime.MinValue.
        /// </summary>
        private DateTime? duration;
        private string filePath;
        private DateTime? recordedDate;
        private int fileCategoryId;
        private bool isVideoLocal;
        private string caseNumber;
        private string cameraSerialNumber = null;

        public bool IsVideoLocal { get => isVideoLocal; set => isVideoLocal = value; }
        public int FileId { get => fileId; set => fileId = value; }
        public int StorageId { get => storageId; set => storageId = value; }
        public int OwnerId { get => ownerId; set => ownerId = value; }
        public bool KeepForever { get => keepForever; set => keepForever = value; }
        public bool LockdownVideos { get => lockdownVideos; set => lockdownVideos = value; }
        public DateTime CreationDate { get => creationDate; set => creationDate = value; }
        /// <summary>
        /// Parses the Signature text as hexadecimal each time it is read, so text that is not valid
        /// hex makes this getter throw.
        /// </summary>
        public byte[] SignatureData => SoapHexBinary.Parse(Signature).Value;
        /// <summary>
        /// The getter turns a null field into an empty string, so callers and SignatureData never
        /// receive null.
        /// </summary>
        public string Signature {
            get {
                if (signature != null) return signature;
                return string.Empty;
            }
            set => signature = value;
        }
        public int SignatureValid { get => signatureValid; set => signatureValid = value; }
        public string FileName { get => fileName; set => fileName = value; }
        /// <summary>
        /// Same null-to-empty rule as Signature; CaseNumber below follows it too.
        /// </summary>
        public string Comments {
            get {
                if (comments != null) return comments;
                return string.Empty;
            }
            set => comments = value; }
        public string CaseNumber {
            get {
                if (caseNumber != null) return caseNumber;
                return string.Empty;
            }
            set => caseNumber = value; }
        public DateTime? Duration { get => duration; set => duration = value; }
        public DateTime? RecordedDate { get => recordedDate; set => recordedDate = value; }
        public string FilePath { get => filePath; set => filePath = value; }
        public int FileCategoryId { get => fileCategoryId; set => fileCategoryId = value; }
        /// <summary>
        /// Backed by the status field declared further down, which starts at 1.
        /// </summary>
        public int Status { get => status; set => status = value; }
        public string CameraSerialNumber { get => cameraSerialNumber; set => cameraSerialNumber = value; }

        public const string EntityName = "File";
        /// <summary>
        /// A newly created File has status 1 until a caller assigns another value.
        /// </summary>
        private int status = 1;

        public override string GetEntityName()
        {
            return EntityName;
        }
    }
}
