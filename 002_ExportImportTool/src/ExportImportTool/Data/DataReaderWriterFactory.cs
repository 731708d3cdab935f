/*
 * Maps a database Version to the reader and writer classes for that schema, with one factory
 * method each for XML reading, XML writing, SQL reading and SQL writing. Each method turns the
 * version into text, switches on it, and returns a new instance from the namespace for that
 * version. The four methods list the same version strings and choose the same namespace for each,
 * so a new version needs its case added to all four. An unlisted version is logged and then raised
 * as UnsupportedDatabaseVersionException.
 */
using System;
using ExportImportTool.Synchronization;

namespace ExportImportTool.Data
{
    /// <summary>
    /// Data Reader Writer factory.
    /// </summary>
    public static class DataReaderWriterFactory
    {
        /// <summary>
        /// Returns a new XML reader for the given version. Nothing is cached, so every call builds
        /// a fresh instance.
        /// </summary>
        public static IXmlDataReader CreateXmlDataReader(Version version)
        {
            switch (version.ToString())
            {
                case "2.2.8":
                    return new _2_2_8.XmlDataReader();
                case "2.2.14":
                    return new _2_2_14.XmlDataReader();
                // These three versions fall through to one return, so they all share the _2_2_22
                // reader.
                case "2.2.22":
                case "2.3.0":
                case "2.3.5":
                    return new _2_2_22.XmlDataReader();
                case "2.3.22":
                    return new _2_3_22.XmlDataReader();
                case "2.4.10":
                    return new _2_4_10.XmlDataReader();
                case "2.4.27":
                    return new _2_4_27.XmlDataReader();
                case "3.0.3":
                    return new _3_0_3.XmlDataReader();
                case "3.0.29":
                    return new _3_0_29.XmlDataReader();
                case "3.0.32":
                    return new _3_0_32.XmlDataReader();
                case "3.0.33":
                    return new _3_0_33.XmlDataReader();
                case "3.1.6":
                    return new _3_1_6.XmlDataReader();
                case "3.9.0":
                    return new _3_9_0.XmlDataReader();
                // 4.19.0 falls through to this return and reuses the _4_18_7 reader.
                case "4.18.7":
                case "4.19.0":
                    return new _4_18_7.XmlDataReader();
                case "4.23.0":
                    return new _4_23_0.XmlDataReader();
                case "4.28.0":
                    return new _4_28_0.XmlDataReader();
                default:
                    // The error is logged before the throw, so the log records the unsupported
                    // version even if a caller catches the exception.
                    Log.Error("Unsupported database version!");
                    throw new UnsupportedDatabaseVersionException(version);
            }
        }


        /// <summary>
        /// Returns a new XML writer using the same version-to-namespace table as
        /// CreateXmlDataReader, including the shared _2_2_22 and _4_18_7 cases.
        /// </summary>
        public static IXmlDataWriter CreateXmlDataWriter(Version version)
        {
            switch (version.ToString())
            {
                case "2.2.8":
                    return new _2_2_8.XmlDataWriter();
                case "2.2.14":
                    return new _2_2_14.XmlDataWriter();
                case "2.2.22":
                case "2.3.0":
                case "2.3.5":
                    return new _2_2_22.XmlDataWriter();
                case "2.3.22":
                    return new _2_3_22.XmlDataWriter();
                case "2.4.10":
                    return new _2_4_10.XmlDataWriter();
                case "2.4.27":
                    return new _2_4_27.XmlDataWriter();
                case "3.0.3":
                    return new _3_0_3.XmlDataWriter();
                case "3.0.29":
                    return new _3_0_29.XmlDataWriter();
                case "3.0.32":
                    return new _3_0_32.XmlDataWriter();
                case "3.0.33":
                    return new _3_0_33.XmlDataWriter();
                case "3.1.6":
                    return new _3_1_6.XmlDataWriter();
                case "3.9.0":
                    return new _3_9_0.XmlDataWriter();
                case "4.18.7":
                case "4.19.0":
                    return new _4_18_7.XmlDataWriter();
                case "4.23.0":
                    return new _4_23_0.XmlDataWriter();
                case "4.28.0":
                    return new _4_28_0.XmlDataWriter();
                default:
                    Log.Error("Unsupported database version!");
                    throw new UnsupportedDatabaseVersionException(version);
            }
        }


        /// <summary>
        /// Returns a new SQL reader. The version text is matched the same way as in the XML
        /// methods, so the same four-part-version and null cases apply.
        /// </summary>
        public static ISqlDataReader CreateSqlDataReader(Version version)
        {
            switch (version.ToString())
            {
                case "2.2.8":
                    return new _2_2_8.SqlDataReader();
                case "2.2.14":
                    return new _2_2_14.SqlDataReader();
                case "2.2.22":
                case "2.3.0":
                case "2.3.5":
                    return new _2_2_22.SqlDataReader();
                case "2.3.22":
                    return new _2_3_22.SqlDataReader();
                case "2.4.10":
                    return new _2_4_10.SqlDataReader();
                case "2.4.27":
                    return new _2_4_27.SqlDataReader();
                case "3.0.3":
                    return new _3_0_3.SqlDataReader();
                case "3.0.29":
                    return new _3_0_29.SqlDataReader();
                case "3.0.32":
                    return new _3_0_32.SqlDataReader();
                case "3.0.33":
                    return new _3_0_33.SqlDataReader();
                case "3.1.6":
                    return new _3_1_6.SqlDataReader();
                case "3.9.0":
                    return new _3_9_0.SqlDataReader();
                case "4.18.7":
                case "4.19.0":
                    return new _4_18_7.SqlDataReader();
                case "4.23.0":
                    return new _4_23_0.SqlDataReader();
                case "4.28.0":
                    return new _4_28_0.SqlDataReader();
                default:
                    Log.Error("Unsupported database version!");
                    throw new UnsupportedDatabaseVersionException(version);
            }
        }


        /// <summary>
        /// Returns a new SQL writer chosen by the same table. An unlisted version is logged and
        /// thrown here, as in the other three methods.
        /// </summary>
        public static ISqlDataWriter CreateSqlDataWriter(Version version)
        {
            switch (version.ToString())
            {
                case "2.2.8":
                    return new _2_2_8.SqlDataWriter();
                case "2.2.14":
                    return new _2_2_14.SqlDataWriter();
                case "2.2.22":
                case "2.3.0":
                case "2.3.5":
                    return new _2_2_22.SqlDataWriter();
                case "2.3.22":
                    return new _2_3_22.SqlDataWriter();
                case "2.4.10":
                    return new _2_4_10.SqlDataWriter();
                case "2.4.27":
                    return new _2_4_27.SqlDataWriter();
                case "3.0.3":
                    return new _3_0_3.SqlDataWriter();
                case "3.0.29":
                    return new _3_0_29.SqlDataWriter();
                case "3.0.32":
                    return new _3_0_32.SqlDataWriter();
                case "3.0.33":
                    return new _3_0_33.SqlDataWriter();
                case "3.1.6":
                    return new _3_1_6.SqlDataWriter();
                case "3.9.0":
                    return new _3_9_0.SqlDataWriter();
                case "4.18.7":
                case "4.19.0":
                    return new _4_18_7.SqlDataWriter();
                case "4.23.0":
                    return new _4_23_0.SqlDataWriter();
                case "4.28.0":
                    return new _4_28_0.SqlDataWriter();
                default:
                    Log.Error("Unsupported database version!");
                    throw new UnsupportedDatabaseVersionException(version);
            }
        }
    }
}
