/*
 * Writes a user element with the inherited writer, then appends deleteVideoInAdmin as True or
 * False, so it comes after all earlier user fields.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_4_27
{
    internal class XmlDataWriter : _2_4_10.XmlDataWriter
    {
        #region XmlDataWriter Members

        protected override void WriteUserData(XmlWriter xmlWriter, User user)
        {
            base.WriteUserData(xmlWriter, user);

            xmlWriter.WriteElementString("deleteVideoInAdmin", user.DeleteVideoInAdmin.ToString());
        }

        #endregion
    }
}
