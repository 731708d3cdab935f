/*
 * Restores cloudAccount rows and the local-storage flags from XML. EntityFromXml routes the
 * cloudAccount table to CloudAccountTableFromXml and every other table to the base. Files and
 * storages each read one extra sibling element after the base has read its fields. This relies on
 * the navigator being left on the base's last element.
 */
using System;
using ExportImportTool.Tables.Entities;
using System.Xml.XPath;

namespace ExportImportTool.Data._2_2_22
{
	public class XmlDataReader : _2_2_14.XmlDataReader
	{
		protected override Entity EntityFromXml(string tableName, XPathNavigator xPathNavigator)
		{
			if (tableName == "cloudAccount")
			{
				return CloudAccountTableFromXml(xPathNavigator);
			}
			
			return base.EntityFromXml(tableName, xPathNavigator);
		}

		protected virtual CloudAccount CloudAccountTableFromXml(XPathNavigator xPathNavigator)
		{
			CloudAccount cloudAccount = new CloudAccount();

			// cloudAccountId is the element's first attribute, as the XML writer emits it.
			// ValueAsInt throws if the text is not an integer.
			xPathNavigator.MoveToFirstAttribute();
			cloudAccount.CloudAccountId = xPathNavigator.ValueAsInt;
			// Returns to the element before walking its children.
			xPathNavigator.MoveToParent();

			// Children are read in writer order: userToken, accessKeyId, secretAccessKey,
			// bucketPrefix, fullComputerName. Any other order assigns values to the wrong fields.
			xPathNavigator.MoveToChild(XPathNodeType.Element);
			cloudAccount.UserToken = xPathNavigator.Value;
			xPathNavigator.MoveToNext(XPathNodeType.Element);
			cloudAccount.AccessKeyId = xPathNavigator.Value;
			xPathNavigator.MoveToNext(XPathNodeType.Element);
			cloudAccount.SecretAccessKey = xPathNavigator.Value;
			xPathNavigator.MoveToNext(XPathNodeType.Element);
			cloudAccount.BucketPrefix = xPathNavigator.Value;
			xPathNavigator.MoveToNext(XPathNodeType.Element);
			cloudAccount.FullComputerName = xPathNavigator.Value;

			return cloudAccount;
		}

		protected override File FilesTableFromXml(XPathNavigator xPathNavigator)
		{
			File file = base.FilesTableFromXml(xPathNavigator);

			xPathNavigator.MoveToNext(XPathNodeType.Element);
			file.IsVideoLocal = Boolean.Parse(xPathNavigator.Value);

			return file;
		}

		protected override Storage StoragesTableFromXml(XPathNavigator xPathNavigator)
		{
			Storage storage = base.StoragesTableFromXml(xPathNavigator);

			xPathNavigator.MoveToNext(XPathNodeType.Element);
			storage.IsStorageLocal = Boolean.Parse(xPathNavigator.Value);

			return storage;
		}
	}
}
