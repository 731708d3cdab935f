/*
 * Declares the single operation that writes one entity to an XmlWriter.
 */
using ExportImportTool.Tables.Entities;
using System.Xml;

namespace ExportImportTool.Data
{
	public interface IXmlDataWriter
	{
		void WriteData(XmlWriter writer, Entity entity);
	}
}
