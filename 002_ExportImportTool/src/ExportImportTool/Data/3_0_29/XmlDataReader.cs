/*
 * Parses a category through the inherited reader and adds its retention period from the next
 * element.
 */
using System.Xml.XPath;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_0_29
{
    internal class XmlDataReader : _3_0_3.XmlDataReader
    {
        protected override Category CategoriesTableFromXml(XPathNavigator xPathNavigator)
        {
            Category category = base.CategoriesTableFromXml(xPathNavigator);

            xPathNavigator.MoveToNext(XPathNodeType.Element);
            // ValueAsInt throws if the element text is not a valid integer.
            category.RetentionPeriod = xPathNavigator.ValueAsInt;

            return category;
        }
    }
}
