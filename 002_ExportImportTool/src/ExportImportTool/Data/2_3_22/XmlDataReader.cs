/*
 * Reads a camera's password from the sibling element right after those the _2_2_22 reader
 * consumes, which is where the XML writer places it.
 */
using ExportImportTool.Tables.Entities;
using System.Xml.XPath;

namespace ExportImportTool.Data._2_3_22
{
	class XmlDataReader : _2_2_22.XmlDataReader
	{
		protected override Camera CamerasTableFromXml(XPathNavigator xPathNavigator)
		{
			Camera camera = base.CamerasTableFromXml(xPathNavigator);

			xPathNavigator.MoveToNext(XPathNodeType.Element);
			camera.Password = xPathNavigator.Value;

			return camera;
		}
	}
}
