/*
 * Extends the _4_23_0 XML reader: the element after the base user fields is parsed with bool.Parse
 * into CanUploadFromComputer, which throws on text other than true or false.
 */
using System.Xml.XPath;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_28_0
{
	class XmlDataReader : _4_23_0.XmlDataReader
	{
		protected override User UsersTableFromXml(XPathNavigator xPathNavigator)
		{
			User user = base.UsersTableFromXml(xPathNavigator);
			xPathNavigator.MoveToNext(XPathNodeType.Element);
			user.CanUploadFromComputer = bool.Parse(xPathNavigator.Value);
			return user;
		}
	}
}
