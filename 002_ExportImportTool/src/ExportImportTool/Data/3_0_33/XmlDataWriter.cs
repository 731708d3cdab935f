/*
 * Writes each user as the inherited writer does, then adds the badge number, which the matching
 * reader reads last.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_33
{
    internal class XmlDataWriter : _3_0_32.XmlDataWriter
    {
        protected override void WriteUserData(XmlWriter xmlWriter, User user)
        {
            base.WriteUserData(xmlWriter, user);

            xmlWriter.WriteElementString("badgeNumber", user.BadgeNumber);
        }
    }
}
