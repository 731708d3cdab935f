using System.Configuration;

namespace ExportImportTool
{
    public static class ServerSettings
    {
        /// <summary>
        /// The local storage that imported videos are copied into (DefaultStoragePath setting).
        /// </summary>
        public static string GetDefaultStoragePath()
        {
            return ConfigurationManager.AppSettings["DefaultStoragePath"];
        }
    }
}
