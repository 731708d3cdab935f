/*
 * Writes each category as the inherited writer does, then adds a retention-period element.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_29
{
    internal class XmlDataWriter : _3_0_3.XmlDataWriter
    {
        #region XmlDataWriter Members

        protected override void WriteCategoryData(XmlWriter xmlWriter, Category category)
        {
            base.WriteCategoryData(xmlWriter, category);

            // Written last, in the same position where the category XML reader expects it after
            // the base fields.
            xmlWriter.WriteElementString("retentionPeriod", category.RetentionPeriod.ToString());
        }

        #endregion
    }
}
