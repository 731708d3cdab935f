/*
 * Writes each user as the inherited writer does, then adds the login-attempt count as the last
 * element.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_32
{
    internal class XmlDataWriter : _3_0_29.XmlDataWriter
    {
        protected override void WriteUserData(XmlWriter xmlWriter, User user)
        {
            base.WriteUserData(xmlWriter, user);

            xmlWriter.WriteElementString("logInAttempts", user.LogInAttempts.ToString());
        }
    }
}
