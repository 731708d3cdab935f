/*
 * Reads the lockdown flags from XML on top of the _2_2_8 reader. After the base has parsed its
 * elements, each override steps to the next sibling element and parses it as a boolean. The flag
 * must therefore directly follow the base fields.
 */
using ExportImportTool.Tables.Entities;
using System.Xml.XPath;

namespace ExportImportTool.Data._2_2_14
{
	public class XmlDataReader : _2_2_8.XmlDataReader
	{
		protected override File FilesTableFromXml(XPathNavigator xPathNavigator)
		{
			File file = base.FilesTableFromXml(xPathNavigator);

			xPathNavigator.MoveToNext(XPathNodeType.Element);
			// bool.Parse accepts the "True"/"False" text that Boolean.ToString writes, in any
			// case, and throws FormatException on any other text.
			file.LockdownVideos = bool.Parse(xPathNavigator.Value);

			return file;
		}

		protected override User UsersTableFromXml(XPathNavigator xPathNavigator)
		{
			User user = base.UsersTableFromXml(xPathNavigator);
			xPathNavigator.MoveToNext(XPathNodeType.Element);
			user.ViewLockdownVideos = bool.Parse(xPathNavigator.Value);
			return user;
		}
	}
}
