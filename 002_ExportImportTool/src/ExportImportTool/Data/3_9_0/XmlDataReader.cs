/*
 * Extends the _3_1_6 XML reader: after the base fills a user, it steps to the next sibling element
 * and parses it with Boolean.Parse into UseADAuth.
 */
using System;
using System.Xml.XPath;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_9_0
{
    class XmlDataReader : _3_1_6.XmlDataReader
	{
        protected override User UsersTableFromXml(XPathNavigator xPathNavigator)
        {
			User user = base.UsersTableFromXml(xPathNavigator);
			xPathNavigator.MoveToNext(XPathNodeType.Element);
			user.UseADAuth = Boolean.Parse(xPathNavigator.Value);
            return user;
        }
    }
}
