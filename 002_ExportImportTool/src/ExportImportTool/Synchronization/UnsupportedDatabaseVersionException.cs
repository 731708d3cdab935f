/*
 * Exception that carries the database version found to be unsupported; the version is kept as
 * given, and the base message is left at its default.
 */
using System;

namespace ExportImportTool.Synchronization
{
    public class UnsupportedDatabaseVersionException : Exception
    {
        private readonly Version databaseVersion;

        public UnsupportedDatabaseVersionException(Version databaseVersion)
        {
            this.databaseVersion = databaseVersion;
        }

        public Version DatabaseVersion { get => databaseVersion; }
    }
}
