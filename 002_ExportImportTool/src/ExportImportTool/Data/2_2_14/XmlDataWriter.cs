/*
 * Appends the lockdown flags as "True"/"False" elements after the base writer's user and file
 * elements, the position where the XML reader looks for them.
 */
using System.Xml;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._2_2_14
{
	public class XmlDataWriter : _2_2_8.XmlDataWriter
	{
		protected override void WriteUserData(XmlWriter xmlWriter, User user)
		{
			base.WriteUserData(xmlWriter, user);

			xmlWriter.WriteElementString("viewLockdownVideos", user.ViewLockdownVideos.ToString());
		}

		protected override void WriteFileData(XmlWriter xmlWriter, File file)
		{
			base.WriteFileData(xmlWriter, file);
			xmlWriter.WriteElementString("lockdownVideos", file.LockdownVideos.ToString());
		}
	}
}
