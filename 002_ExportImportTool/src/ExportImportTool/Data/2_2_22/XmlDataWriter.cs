/*
 * Serialises cloud accounts and the local-storage flags to XML. A CloudAccount entity becomes a
 * <CloudAccount> element holding a cloudAccountId attribute and five text children, and any other
 * entity goes to the base. The file and storage flags are appended after the base's elements,
 * where the XML reader expects them.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_2_22
{
	public class XmlDataWriter : _2_2_14.XmlDataWriter
	{
		protected override void EntityToXml(XmlWriter writer, Entity entity)
		{
			string entityName = entity.GetEntityName();
			if (entityName == "CloudAccount")
			{
				writer.WriteStartElement("CloudAccount");
				WriteCloudAccountData(writer, entity as CloudAccount);
				writer.WriteEndElement();
			}
			else
			{
				base.EntityToXml(writer, entity);
			}
		}

		protected virtual void WriteCloudAccountData(XmlWriter xmlWriter, CloudAccount cloudAccount)
		{
			// The attribute must be written before any child element, because XmlWriter accepts
			// attributes only before element content.
			xmlWriter.WriteAttributeString("cloudAccountId", cloudAccount.CloudAccountId.ToString());
			xmlWriter.WriteElementString("userToken", cloudAccount.UserToken);
			xmlWriter.WriteElementString("accessKeyId", cloudAccount.AccessKeyId);
			xmlWriter.WriteElementString("secretAccessKey", cloudAccount.SecretAccessKey);
			xmlWriter.WriteElementString("bucketPrefix", cloudAccount.BucketPrefix);
			xmlWriter.WriteElementString("fullComputerName", cloudAccount.FullComputerName);
		}

		protected override void WriteFileData(XmlWriter xmlWriter, File file)
		{
			base.WriteFileData(xmlWriter, file);

			xmlWriter.WriteElementString("isVideoLocal", file.IsVideoLocal.ToString());
		}

		protected override void WriteStorageData(XmlWriter xmlWriter, Storage storage)
		{
			base.WriteStorageData(xmlWriter, storage);

			xmlWriter.WriteElementString("isStorageLocal", storage.IsStorageLocal.ToString());
		}
	}
}
