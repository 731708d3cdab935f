/*
 * Extends the _4_18_7 XML reader: after the status element it steps to the next sibling and stores
 * its text unparsed as CameraSerialNumber, so an empty element gives an empty string.
 */
using System.Xml.XPath;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_23_0
{
    class XmlDataReader : _4_18_7.XmlDataReader
    {
        protected override File FilesTableFromXml(XPathNavigator xPathNavigator)
        {
            File file = base.FilesTableFromXml(xPathNavigator);
            xPathNavigator.MoveToNext(XPathNodeType.Element);
            file.CameraSerialNumber = xPathNavigator.Value;
            return file;
        }
    }
}
