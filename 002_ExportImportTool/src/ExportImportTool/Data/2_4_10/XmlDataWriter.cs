/*
 * Extends the inherited user XML output by one element carrying the mobile-app flag, written after
 * every element the base writes.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_4_10
{
    internal class XmlDataWriter : _2_3_22.XmlDataWriter
    {
        #region XmlDataWriter Members

        protected override void WriteUserData(XmlWriter xmlWriter, User user)
        {
            base.WriteUserData(xmlWriter, user);

            xmlWriter.WriteElementString("canUseMobileApp", user.CanUseMobileApp.ToString());
        }

        #endregion
    }
}
