/*
 * Looks up a text by key in the resource class for the exact UI culture name, so fr-CA or ru fall
 * back to en_US.
 */
using System.Globalization;
using ExportImportTool.Properties;

namespace ExportImportTool
{
    /// <summary>
    /// The program's texts in the current UI culture; en-US for a culture it doesn't have.
    /// </summary>
    public static class Translator
    {
        public static string GetString(string key)
        {
            switch (CultureInfo.CurrentUICulture.Name)
            {
                // InvariantCulture makes each class answer from its own neutral resources; a
                // missing key gives null.
                case "ru-RU": return ru_RU.ResourceManager.GetString(key, CultureInfo.InvariantCulture);
                case "es-ES": return es_ES.ResourceManager.GetString(key, CultureInfo.InvariantCulture);
                case "fr-FR": return fr_FR.ResourceManager.GetString(key, CultureInfo.InvariantCulture);
                case "nl-NL": return nl_NL.ResourceManager.GetString(key, CultureInfo.InvariantCulture);
                default: return en_US.ResourceManager.GetString(key, CultureInfo.InvariantCulture);
            }
        }
    }
}
