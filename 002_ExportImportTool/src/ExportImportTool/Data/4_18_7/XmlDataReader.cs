/*
 * Extends the _3_9_0 XML reader with a status element after the base file fields: <status/> gives
 * 1, <status>3</status> gives 3, and non-integer text throws.
 */
using System.Xml.XPath;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_18_7
{
    class XmlDataReader : _3_9_0.XmlDataReader
    {
        protected override File FilesTableFromXml(XPathNavigator xPathNavigator)
        {
            File file = base.FilesTableFromXml(xPathNavigator);
            xPathNavigator.MoveToNext(XPathNodeType.Element);
            file.Status = string.IsNullOrEmpty(xPathNavigator.Value)? 1: xPathNavigator.ValueAsInt;

            return file;
        }
    }
}
