/*
 * Adds the camera's password as a final element after the base camera elements, the position the
 * XML reader reads it from.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_3_22
{
	class XmlDataWriter : _2_2_22.XmlDataWriter
	{
		protected override void WriteCameraData(XmlWriter xmlWriter, Camera camera)
		{
			base.WriteCameraData(xmlWriter, camera);
			xmlWriter.WriteElementString("password", camera.Password);
		}
	}
}
