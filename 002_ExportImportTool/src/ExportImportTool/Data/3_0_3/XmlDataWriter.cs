/*
 * Writes each file record as the inherited writer does, then adds its case number as the last
 * element.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;
using File = ExportImportTool.Tables.Entities.File;

namespace ExportImportTool.Data._3_0_3
{
    internal class XmlDataWriter : _2_4_27.XmlDataWriter
    {
        protected override void WriteFileData(XmlWriter xmlWriter, File file)
        {
            base.WriteFileData(xmlWriter, file);
            xmlWriter.WriteElementString("caseNumber", file.CaseNumber);
        }
    }
}
