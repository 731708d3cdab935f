/*
 * Appends canUploadFromComputer as "True" or "False" after useADAuth and every other element the
 * base writer emits for a user.
 */
using System.Xml;
using ExportImportTool.Data;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._4_28_0
{
	class XmlDataWriter : _4_23_0.XmlDataWriter
	{
		protected override void WriteUserData(XmlWriter xmlWriter, User user)
		{
			base.WriteUserData(xmlWriter, user);
			xmlWriter.WriteElementString("canUploadFromComputer", user.CanUploadFromComputer.ToString());
		}
	}
}
