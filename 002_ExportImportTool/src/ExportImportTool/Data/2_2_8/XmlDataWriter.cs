/*
 * Writes entities to XML for export, one element per entity, named after its entity name. The
 * record's id goes into an attribute and every other field into a child element in a fixed order;
 * XmlDataReader reads those children by position, so the two orders have to stay the same.
 * Booleans are written with bool.ToString and dates in the sortable "s" pattern, which the reader
 * parses back.
 */
using System;
using System.Xml;

using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_2_8
{
    public class XmlDataWriter : IXmlDataWriter
    {

        /// <summary>
        /// Explicit interface member; it forwards to the overridable dispatcher.
        /// </summary>
        void IXmlDataWriter.WriteData(XmlWriter writer, Entity entity)
        {
            EntityToXml(writer, entity);
        }

        
        /// <summary>
        /// Opens the element, lets the per-type method write the attribute and the children, then
        /// closes it. Each per-type method writes its attribute first, because XmlWriter takes
        /// attributes only before any child content. An unknown name throws before anything is
        /// written.
        /// </summary>
        protected virtual void EntityToXml(XmlWriter writer, Entity entity)
        {
            switch (entity.GetEntityName())
            {
                case "User":
                    writer.WriteStartElement("User");

                    WriteUserData(writer, entity as User);

                    writer.WriteEndElement();
                    break;

                case "Event":
                    writer.WriteStartElement("Event");

                    WriteEventData(writer, entity as ExportImportTool.Tables.Entities.Event);

                    writer.WriteEndElement();
                    break;

                case "Camera":
                    writer.WriteStartElement("Camera");

                    WriteCameraData(writer, entity as Camera);

                    writer.WriteEndElement();
                    break;

                case "Category":
                    writer.WriteStartElement("Category");

                    WriteCategoryData(writer, entity as Category);

                    writer.WriteEndElement();
                    break;

                case "Storage":
                    writer.WriteStartElement("Storage");

                    WriteStorageData(writer, entity as Storage);

                    writer.WriteEndElement();
                    break;

                case "File":
                    writer.WriteStartElement("File");

                    WriteFileData(writer, entity as ExportImportTool.Tables.Entities.File);

                    writer.WriteEndElement();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(String.Format("Unknown entity name: '{0}'!", entity.GetEntityName()));
            }
        }

        protected virtual void WriteUserData(XmlWriter xmlWriter, User user)
        {
            // The reader takes userId as the exported id, which the SQL writer later pairs with
            // the new database id.
            xmlWriter.WriteAttributeString("userId", user.UserId.ToString());

            xmlWriter.WriteElementString("role", user.Role.ToString());
            xmlWriter.WriteElementString("login", user.Login);
            xmlWriter.WriteElementString("password", user.Password);
            xmlWriter.WriteElementString("name", user.Name);
            xmlWriter.WriteElementString("storageName", user.StorageName);
            xmlWriter.WriteElementString("active", user.Active.ToString());
            xmlWriter.WriteElementString("forceToChangePassword", user.ForceToChangePassword.ToString());
            xmlWriter.WriteElementString("allowViewAllVideos", user.AllowViewAllVideos.ToString());
        }

        protected virtual void WriteEventData(XmlWriter xmlWriter, Event eventEntry)
        {
            xmlWriter.WriteAttributeString("eventId", eventEntry.EventId.ToString());

            // Named severety here; the reader ignores names and reads this element as the first
            // child.
            xmlWriter.WriteElementString("severety", eventEntry.Severity.ToString());
            xmlWriter.WriteElementString("sourceName", eventEntry.SourceName);
            xmlWriter.WriteElementString("timestamp", eventEntry.TimeStamp.ToString("s"));
            xmlWriter.WriteElementString("eventMessage", eventEntry.EventMessage);
        }

        protected virtual void WriteCameraData(XmlWriter xmlWriter, Camera camera)
        {
            xmlWriter.WriteAttributeString("cameraId", camera.CameraId.ToString());

            xmlWriter.WriteElementString("serialNo", camera.SerialNo);
            xmlWriter.WriteElementString("ownerId", camera.OwnerId.ToString());
            xmlWriter.WriteElementString("publicKey", camera.PublicKey);
        }

        protected virtual void WriteCategoryData(XmlWriter xmlWriter, Category category)
        {
            xmlWriter.WriteAttributeString("categoryId", category.CategoryId.ToString());

            xmlWriter.WriteElementString("categoryName", category.CategoryName);
        }

        protected virtual void WriteFileData(XmlWriter xmlWriter, Tables.Entities.File file)
        {
            xmlWriter.WriteAttributeString("fileId", file.FileId.ToString());

            xmlWriter.WriteElementString("storageId", file.StorageId.ToString());
            xmlWriter.WriteElementString("ownerId", file.OwnerId.ToString());
            xmlWriter.WriteElementString("keepForever", file.KeepForever.ToString());
            xmlWriter.WriteElementString("creationDate", file.CreationDate.ToString("s"));           
            xmlWriter.WriteElementString("signature", file.Signature);         
            xmlWriter.WriteElementString("signatureValid", file.SignatureValid.ToString());
            xmlWriter.WriteElementString("fileName", file.FileName);
            xmlWriter.WriteElementString("comments", file.Comments);

            // A missing duration stays null, and WriteElementString then writes an empty element,
            // which the reader treats as no value.
            string duration = null;
            if(file.Duration != null)
            {
                duration = file.Duration.Value.ToString("s");
            }
            xmlWriter.WriteElementString("duration", duration);

            string recordedDate = null;
            if(file.RecordedDate != null)
            {
                recordedDate = file.RecordedDate.Value.ToString("s");
            }
            xmlWriter.WriteElementString("recordedDate", recordedDate);

            xmlWriter.WriteElementString("filePath", file.FilePath);
            // Written after filePath; a file without a category carries -1 here.
            xmlWriter.WriteElementString("fileCategory", file.FileCategoryId.ToString());
        }

        /// <summary>
        /// A storage has only its id attribute and its name.
        /// </summary>
        protected virtual void WriteStorageData(XmlWriter xmlWriter, Storage storage)
        {
            xmlWriter.WriteAttributeString("storageId", storage.StorageId.ToString());
            xmlWriter.WriteElementString("storageName", storage.StorageName);
        }
    }
}
