/*
 * Appends a status element, the integer written with ToString, after everything the _3_9_0 writer
 * emits for a file.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_18_7
{
    class XmlDataWriter : _3_9_0.XmlDataWriter
	{
        protected override void WriteFileData(XmlWriter xmlWriter, File file)
		{
            base.WriteFileData(xmlWriter, file);
            xmlWriter.WriteElementString("status", file.Status.ToString());
        }

    }
}
