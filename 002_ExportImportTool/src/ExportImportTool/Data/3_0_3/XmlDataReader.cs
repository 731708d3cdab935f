/*
 * Reads a file element with the inherited reader, then moves to the next sibling element and
 * stores its text unchanged as the case number.
 */
using System.Xml.XPath;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_3
{
    internal class XmlDataReader : _2_4_27.XmlDataReader
    {
        protected override File FilesTableFromXml(XPathNavigator xPathNavigator)
        {
            File file = base.FilesTableFromXml(xPathNavigator);

            xPathNavigator.MoveToNext(XPathNodeType.Element);
            file.CaseNumber = xPathNavigator.Value;

            return file;
        }
    }
}
