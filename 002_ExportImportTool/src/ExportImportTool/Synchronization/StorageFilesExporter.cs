/*
 * Copies locally stored video files out next to an export file, grouped by storage.
 * TryToCacheStorage first collects Storage entities into a static dictionary.
 * TryToExportInternalData later looks up a File entity's storage there to build the source and
 * target paths, so every storage must be cached before the files that refer to it.
 * CombineWithinBase keeps each target path inside its per-storage output folder.
 */
using System.Collections.Generic;
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data
{
    /// <summary>
    /// Transactional storage files exporter (Singleton).
    /// </summary>
    public class StorageFilesExporter
    {
        #region singleton

        /// <summary>
        /// Static, so the cache is shared by all calls and is never cleared in this class.
        /// </summary>
        private static readonly Dictionary<int, Storage> storages = new Dictionary<int, Storage>();
        private static StorageFilesExporter _instance;

        private StorageFilesExporter()
        {

        }

        public static StorageFilesExporter Instance
        {
            // Creates the single instance on first access and returns the same one afterwards.
            get { return _instance ?? (_instance = new StorageFilesExporter()); }
        }

        #endregion

        /// <summary>
        /// Cache entities with type equals Storage.
        /// </summary>
        public void TryToCacheStorage(Entity entity)
        {
            Storage storage = entity as Storage;

            if (storage != null)
            {
                // Dictionary.Add throws ArgumentException if the same StorageId is cached twice.
                storages.Add(storage.StorageId, storage);
            }
        }

        /// <summary>
        /// Try to export data files outside archive file.
        /// </summary>
        public bool TryToExportInternalData(Entity entity, string fileName)
        {
            // Entities that are not File, and File entries whose video is not local, skip the copy
            // and return true.
            var file = entity as File;
            
            if (file != null)
            {
                try
                {
                    if (file.IsVideoLocal)
                    {
                        var sourceFileName = System.IO.Path.Combine(storages[file.StorageId].StorageName, file.FilePath);
                        // For fileName "C:\out\export.zip", StorageId 5 and FilePath "cam/a", this
                        // gives "C:\out\5\cam\a" on Windows, with forward slashes turned into the
                        // platform separator.
                        var targetFileName = CombineWithinBase(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileName), storages[file.StorageId].StorageId.ToString()), file.FilePath).Replace('/', System.IO.Path.DirectorySeparatorChar);

                        if (System.IO.File.Exists(sourceFileName))
                        {
                            // Creates the folder part of the target before copying, "C:\out\5\cam"
                            // in the example. Folders that already exist are left as they are.
                            System.IO.Directory.CreateDirectory(targetFileName.Substring(0, targetFileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar)));
                            // ".avi" is appended to the target name, and an existing file at that
                            // path is overwritten.
                            System.IO.File.Copy(sourceFileName, targetFileName + ".avi", true);
                        }
                        else
                        {
                            Log.Message(string.Format("Non-existing source file {0}.", sourceFileName));

                            return false;
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    // Any failure is logged and reported as false. This includes a
                    // KeyNotFoundException when the storage was never cached and a path that
                    // leaves the base folder.
                    Log.Error("Failed to export file.", exception);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Combines a base directory with a relative path that must stay inside it.
        /// </summary>
        private static string CombineWithinBase(string baseDirectory, string relativePath)
        {
            // An empty base is resolved as the current directory.
            var combined = System.IO.Path.Combine(baseDirectory, relativePath);
            // The trailing separator added here stops a base of "C:\out\5" from accepting a
            // sibling such as "C:\out\50".
            var basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;

            // Both sides are full paths, so ".." segments in relativePath are resolved before this
            // case-insensitive prefix test.
            if (!System.IO.Path.GetFullPath(combined).StartsWith(basePath, System.StringComparison.OrdinalIgnoreCase))
            {
                throw new System.UnauthorizedAccessException(string.Format("Path '{0}' is outside of '{1}'.", relativePath, baseDirectory));
            }

            return combined;
        }
    }
}
