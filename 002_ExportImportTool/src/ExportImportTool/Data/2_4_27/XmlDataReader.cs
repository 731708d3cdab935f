/*
 * Parses a user from XML through the inherited reader and adds the delete-video flag.
 */
using System.Xml.XPath;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_4_27
{
    internal class XmlDataReader : _2_4_10.XmlDataReader
    {
        protected override User UsersTableFromXml(XPathNavigator xPathNavigator)
        {
            User user = base.UsersTableFromXml(xPathNavigator);

            // Moves to the next sibling element, so the flag must directly follow the fields the
            // base consumed.
            xPathNavigator.MoveToNext(XPathNodeType.Element);
            user.DeleteVideoInAdmin = bool.Parse(xPathNavigator.Value);

            return user;
        }
    }
}
