/*
 * Parses a user through the inherited reader, then reads the login-attempt count from the next
 * sibling element.
 */
using System.Xml.XPath;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_32
{
    internal class XmlDataReader : _3_0_29.XmlDataReader
    {
        protected override User UsersTableFromXml(XPathNavigator xPathNavigator)
        {
            User user = base.UsersTableFromXml(xPathNavigator);

            xPathNavigator.MoveToNext(XPathNodeType.Element);
            // Throws if the text is not an integer.
            user.LogInAttempts = xPathNavigator.ValueAsInt;

            return user;
        }
    }
}
