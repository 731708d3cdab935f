/*
 * Copies a stored video file from an unpacked import next to the archive into the server's default
 * storage, and later deletes that copy along with any folders it leaves empty. Both public methods
 * build paths through CombineWithinBase, so a FilePath that resolves outside its base directory
 * raises an exception that the caller's catch logs. Callers reach it through the lazily created
 * Instance.
 */
using ExportImportTool.Tables.Entities;

namespace ExportImportTool.Data
{
    /// <summary>
    /// Transactional storage files importer (Singleton).
    /// </summary>
    public class StorageFilesImporter
    {
        #region singleton

        private static StorageFilesImporter _instance;

        private StorageFilesImporter()
        {

        }

        public static StorageFilesImporter Instance
        {
            get { return _instance ?? (_instance = new StorageFilesImporter()); }
        }

        #endregion

        /// <summary>
        /// Try to import data files outside archive file.
        /// </summary>
        public bool TryToImportExternalData(Entity entity, string targetFileName)
        {
            var file = entity as File;

            string sourceFileName = string.Empty;
            string externalFileName = string.Empty;

            try
            {
                if (file != null)
                {
                    if (file.IsVideoLocal)
                    {
                        // The source sits in a folder named after StorageId beside the target
                        // file. For example, target "C:\imp\data.zip", StorageId 7 and FilePath
                        // "a\b" give "C:\imp\7\a\b.avi", while the destination drops the ".avi"
                        // suffix.
                        sourceFileName = CombineWithinBase(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(targetFileName), file.StorageId.ToString()), file.FilePath + ".avi");
                        externalFileName = CombineWithinBase(ServerSettings.GetDefaultStoragePath(), file.FilePath);

                        if (System.IO.File.Exists(sourceFileName))
                        {
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(externalFileName));
                            // With overwrite set to false, an existing destination throws, and the
                            // catch below then returns false.
                            System.IO.File.Copy(sourceFileName, externalFileName, false);

                            return true;
                        }
                        else
                        {
                            Log.Message(string.Format("Non-existing source file {0}.", sourceFileName));
                            return false;

                        }
                    }
                }

                // Reached for entities that are not File or whose video is not local.
                return false;
            }
            catch (System.Exception exception)
            {
                Log.Error(string.Format("Failed to copy '{0}' to '{1}'.", sourceFileName, externalFileName), exception);
            }

            return false;
        }

        /// <summary>
        /// Try to delete temporary imported files.
        /// </summary>
        public void DeleteTemporaryImportedData(Entity entity)
        {
            var file = entity as File;

            string externalFileName = string.Empty;

            try
            {
                externalFileName = CombineWithinBase(ServerSettings.GetDefaultStoragePath(), file.FilePath);
                System.IO.File.Delete(externalFileName);
                Log.Message("Delete temporary file.");

                // A depth of 3 lets the cleanup remove the file's own folder and up to two
                // ancestors.
                DeleteFolderStructure(System.IO.Path.GetDirectoryName(externalFileName), 3);
            }
            catch (System.Exception exception)
            {
                Log.Error(string.Format("Failed to delete temporary file from '{0}'.", externalFileName), exception);
            }
        }

        /// <summary>
        /// Combines a base directory with a relative path that must stay inside it.
        /// </summary>
        private static string CombineWithinBase(string baseDirectory, string relativePath)
        {
            var combined = System.IO.Path.Combine(baseDirectory, relativePath);
            // The trailing separator keeps a sibling such as "C:\storeX" from passing a prefix
            // test against "C:\store". An empty base falls back to the current directory.
            var basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory)
                .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;

            // Both sides are resolved to full paths first, so "..\x" under "C:\store" becomes
            // "C:\x" and is rejected. A rooted relativePath makes Combine return it unchanged, and
            // it passes only if it lies inside the base.
            if (!System.IO.Path.GetFullPath(combined).StartsWith(basePath, System.StringComparison.OrdinalIgnoreCase))
            {
                throw new System.UnauthorizedAccessException(string.Format("Path '{0}' is outside of '{1}'.", relativePath, baseDirectory));
            }

            return combined;
        }

        /// <summary>
        /// Try to delete unnecessary file structure.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="maxDirectoryDepths"></param>
        private void DeleteFolderStructure(string directory, int maxDirectoryDepths)
        {
            // Deletes the folder only if no file exists anywhere beneath it, then repeats on the
            // parent. It stops at the first folder that still holds a file or when the depth count
            // reaches zero.
            if (System.IO.Directory.GetFiles(directory, "*", System.IO.SearchOption.AllDirectories).Length == 0 && maxDirectoryDepths != 0)
            {
                System.IO.Directory.Delete(directory, true);
                maxDirectoryDepths--;

                DeleteFolderStructure(System.IO.Path.GetDirectoryName(directory), maxDirectoryDepths);
            }
        }
    }
}
