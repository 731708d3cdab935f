using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using MyXPathReader;
using ExportImportTool.Tables;
using ExportImportTool.Tables.Entities;
using ExportImportTool.Synchronization;

namespace ExportImportTool.Data._2_2_8
{
    public class XmlDataReader : IXmlDataReader
    {
        /// <summary>
        /// Number of processed records between two "Imported" progress messages.
        /// </summary>
        private const int chunkSize = 5000;

        public void RestoreTablesData(DataflowSettings settings, SqlConnection connection, ReportDelegate reportDelegate)
        {
            using (FileStream fileStream = new FileStream(settings.FileName, FileMode.Open, FileAccess.Read))
            {
                XmlTextReader xmlReader = new XmlTextReader(fileStream);
                // With no resolver, external DTDs and entities that the file refers to are not
                // fetched.
                xmlReader.XmlResolver = null;
                XPathCollection nodePaths = new XPathCollection();
                // Mapping table name to the node path id
                Dictionary<string, int> indexes = new Dictionary<string, int>();

                foreach (string tableName in settings.DataTables)
                {
                    indexes.Add(tableName, nodePaths.Add(String.Format("/*/{0}/{1}", tableName, TableFactory.CreateTable(tableName).EntityName)));
                }

                XPathReader xPathReader = new XPathReader(xmlReader, nodePaths);

                SqlTable activeTable = null;
                int total = 0;
                int imported = 0;
                // Each pass handles one matched record element; elements that match no registered
                // path are passed over by the reader.
                while (xPathReader.ReadUntilMatch())
                {
                    foreach (string table in settings.DataTables)
                    {
                        // The record is assigned to this table only when both the path id and the
                        // element name match.
                        if (xPathReader.Match(indexes[table]) && xPathReader.Name == TableFactory.CreateTable(table).EntityName)
                        {
                            // A new SqlTable is created only when the table changes, which expects
                            // each table's records to lie together in the file; at a switch the
                            // previous table's counts are reported and reset.
                            if (activeTable == null || activeTable.Name != table)
                            {
                                if (activeTable != null)
                                {
                                    reportDelegate("Done ({0}/{1}).", imported, total);
                                    reportDelegate("");

                                    imported = 0;
                                    total = 0;
                                }

                                reportDelegate("Import [{0}]...", table);
                                activeTable = new SqlTable(connection, TableFactory.CreateTable(table));
                            }
                        }
                    }

                    XmlDocument doc = new XmlDocument();
                    // ReadOuterXml takes the matched element with its children and moves the
                    // streaming reader past it, so the parser works on its own copy.
                    doc.LoadXml(xPathReader.ReadOuterXml());

                    XPathNavigator navigator = doc.CreateNavigator();
                    // Places the navigator on the record element itself, where each parser expects
                    // to start.
                    navigator.MoveToFirstChild();

                    try
                    {
                        Entity entity = EntityFromXml(activeTable.Name, navigator);
                        if (activeTable.Name == "files")
                        {
                            // For files, the external content is copied first, and the row is
                            // inserted only if that copy succeeds.
                            if(StorageFilesImporter.Instance.TryToImportExternalData(entity, settings.FileName))
                            {
                                try
                                {
                                    activeTable.Insert(entity, reportDelegate);
                                }
                                catch
                                {
                                    // If the insert fails, the temporary copy is removed and the
                                    // exception is rethrown, so the outer catch reports it.
                                    StorageFilesImporter.Instance.DeleteTemporaryImportedData(entity);
                                    throw;
                                }
                            }else
                            {
                                Tables.Entities.File file = entity as Tables.Entities.File;
                                // A file whose content could not be copied is reported, and no row
                                // is inserted for it.
                                reportDelegate("\t\tFailed to copy file (fileId = {0})", file.FileId);
                            }
                        }else
                        {
                            activeTable.Insert(entity, reportDelegate);
                        }
                        
                        imported++;
                    }
                    catch (Exception x)
                    {
                        // Reports the record's 1-based position within the current table, e.g. the
                        // first record after a table switch is shown as 1, then goes on to the
                        // next element.
                        reportDelegate("{0}\t[X] {1}", total + 1, x.Message);
                    }

                    // total counts every record tried, failed ones included; every 5000 of them,
                    // e.g. after 5000 and after 10000, a progress line is sent.
                    total++;
                    if (total % chunkSize == 0)
                    {
                        reportDelegate("\tImported {0}", total);
                    }
                }

                // Summary for the last table; if no records matched, it reports Done (0/0).
                reportDelegate("Done ({0}/{1}).", imported, total);
                reportDelegate("");
            }
        }

        #region Helpers
        
        /// <summary>
        /// Maps a table name to its parser; an unknown name throws ArgumentException, which the
        /// import loop reports as an error for that record.
        /// </summary>
        protected virtual Entity EntityFromXml(string tableName, XPathNavigator xPathNavigator)
        {
            switch (tableName)
            {
                case "storages": return StoragesTableFromXml(xPathNavigator);
                case "users": return UsersTableFromXml(xPathNavigator);
                case "categories": return CategoriesTableFromXml(xPathNavigator);
                case "cameras": return CamerasTableFromXml(xPathNavigator);
                case "files": return FilesTableFromXml(xPathNavigator);
                case "masterlog": return EventsTableFromXml(xPathNavigator);
            }

            throw new ArgumentException("There is no table with specified name.");
        }

        /// <summary>
        /// The parsers share one pattern: the id comes from the element's first attribute, then the
        /// navigator goes back to the element, steps to its first child element and reads each
        /// following sibling in a fixed order. Names are not checked, so a reordered or missing
        /// child shifts every later field; if ValueAsInt, Boolean.Parse or DateTime.Parse then
        /// fails on such text, the record is skipped.
        /// </summary>
        protected virtual Event EventsTableFromXml(XPathNavigator xPathNavigator)
        {
            Event entity = new Event();

            xPathNavigator.MoveToFirstAttribute();
            entity.EventId = xPathNavigator.ValueAsInt;

            xPathNavigator.MoveToParent();
            xPathNavigator.MoveToChild(XPathNodeType.Element);

            // Reads the first child, which XmlDataWriter names severety; the name does not matter,
            // because reading is by position.
            entity.Severity = xPathNavigator.ValueAsInt; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.SourceName = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            // DateTime.Parse reads the "s"-pattern text that XmlDataWriter writes.
            entity.TimeStamp = DateTime.Parse(xPathNavigator.Value); xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.EventMessage = xPathNavigator.Value;

            return entity;
        }

        protected virtual Tables.Entities.File FilesTableFromXml(XPathNavigator xPathNavigator)
        {
            Tables.Entities.File entity = new Tables.Entities.File();

            xPathNavigator.MoveToFirstAttribute();
            entity.FileId = xPathNavigator.ValueAsInt;

            xPathNavigator.MoveToParent();
            xPathNavigator.MoveToChild(XPathNodeType.Element);

            entity.StorageId = xPathNavigator.ValueAsInt; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.OwnerId = xPathNavigator.ValueAsInt; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.KeepForever = Boolean.Parse(xPathNavigator.Value); xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.CreationDate = DateTime.Parse(xPathNavigator.Value); xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.Signature = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.SignatureValid = xPathNavigator.ValueAsInt; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.FileName = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.Comments = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            // An empty element, as written for a missing duration, leaves Duration unassigned
            // instead of failing in DateTime.Parse.
            if (!String.IsNullOrEmpty(xPathNavigator.Value))
            {
                entity.Duration = DateTime.Parse(xPathNavigator.Value);
            }
            xPathNavigator.MoveToNext(XPathNodeType.Element);

            if (!String.IsNullOrEmpty(xPathNavigator.Value))
            {
                entity.RecordedDate = DateTime.Parse(xPathNavigator.Value);
            }
            xPathNavigator.MoveToNext(XPathNodeType.Element);

            // filePath and fileCategory follow the two optional dates, as in the writer's order;
            // fileCategory is -1 for a file without a category.
            entity.FilePath = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.FileCategoryId = xPathNavigator.ValueAsInt;

            return entity;
        }

        protected virtual Camera CamerasTableFromXml(XPathNavigator xPathNavigator)
        {
            Camera entity = new Camera();

            xPathNavigator.MoveToFirstAttribute();
            entity.CameraId = xPathNavigator.ValueAsInt;

            xPathNavigator.MoveToParent();
            xPathNavigator.MoveToChild(XPathNodeType.Element);

            entity.SerialNo = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.OwnerId = xPathNavigator.ValueAsInt; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.PublicKey = xPathNavigator.Value;

            return entity;
        }

        protected virtual Category CategoriesTableFromXml(XPathNavigator xPathNavigator)
        {
            Category entity = new Category();

            xPathNavigator.MoveToFirstAttribute();
            entity.CategoryId = xPathNavigator.ValueAsInt;

            xPathNavigator.MoveToParent();
            xPathNavigator.MoveToChild(XPathNodeType.Element);

            entity.CategoryName = xPathNavigator.Value;

            return entity;
        }

        protected virtual User UsersTableFromXml(XPathNavigator xPathNavigator)
        {
            User entity = new User();

            xPathNavigator.MoveToFirstAttribute();
            entity.UserId = xPathNavigator.ValueAsInt;

            xPathNavigator.MoveToParent();
            xPathNavigator.MoveToChild(XPathNodeType.Element);

            entity.Role = xPathNavigator.ValueAsInt; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.Login = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.Password = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.Name = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.StorageName = xPathNavigator.Value; xPathNavigator.MoveToNext(XPathNodeType.Element);

            // Boolean.Parse takes the "True" or "False" text that bool.ToString writes, ignoring
            // case; any other text throws.
            entity.Active = Boolean.Parse(xPathNavigator.Value); xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.ForceToChangePassword = Boolean.Parse(xPathNavigator.Value);  xPathNavigator.MoveToNext(XPathNodeType.Element);

            entity.AllowViewAllVideos = Boolean.Parse(xPathNavigator.Value);

            return entity;
        }

        protected virtual Storage StoragesTableFromXml(XPathNavigator xPathNavigator)
        {
            Storage entity = new Storage();

            xPathNavigator.MoveToFirstAttribute();
            entity.StorageId = xPathNavigator.ValueAsInt;

            xPathNavigator.MoveToParent();
            xPathNavigator.MoveToChild(XPathNodeType.Element);

            entity.StorageName = xPathNavigator.Value;

            return entity;
        }
        #endregion
    }
}
