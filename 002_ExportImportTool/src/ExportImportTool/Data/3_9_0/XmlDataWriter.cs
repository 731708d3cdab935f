/*
 * Appends a useADAuth element, written as "True" or "False", after everything the _3_1_6 writer
 * emits for a user.
 */
using System.Xml;
using ExportImportTool.Data;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data._3_9_0
{
    class XmlDataWriter : _3_1_6.XmlDataWriter
	{
        protected override void WriteUserData(XmlWriter xmlWriter, User user)
		{
            base.WriteUserData(xmlWriter, user);
			xmlWriter.WriteElementString("useADAuth", user.UseADAuth.ToString());
		}

    }
}
