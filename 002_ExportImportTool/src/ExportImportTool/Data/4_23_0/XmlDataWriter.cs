/*
 * Appends a cameraSerialNumber element after the status element from the _4_18_7 writer, in the
 * order the _4_23_0 reader expects.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_23_0
{
    class XmlDataWriter : _4_18_7.XmlDataWriter
    {
        protected override void WriteFileData(XmlWriter xmlWriter, File file)
        {
            base.WriteFileData(xmlWriter, file);
            xmlWriter.WriteElementString("cameraSerialNumber", file.CameraSerialNumber);
        }
    }
}
