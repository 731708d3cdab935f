/*
 * Parses a user through the inherited reader, then reads the badge number as text from the next
 * sibling element.
 */
using System.Xml.XPath;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_33
{
    internal class XmlDataReader : _3_0_32.XmlDataReader
    {
        protected override User UsersTableFromXml(XPathNavigator xPathNavigator)
        {
            User user = base.UsersTableFromXml(xPathNavigator);

            xPathNavigator.MoveToNext(XPathNodeType.Element);
            // The value is kept as a raw string, so an empty element gives an empty string.
            user.BadgeNumber = xPathNavigator.Value;

            return user;
        }
    }
}
