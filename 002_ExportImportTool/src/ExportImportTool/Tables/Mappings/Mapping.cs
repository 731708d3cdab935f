using System.Collections.Generic;

namespace ExportImportTool.Tables.Mappings
{
    /// <summary>
    /// Imported entity id to the id it has in the database; each mapping type keeps its own.
    /// </summary>
    public abstract class Mapping<T> where T : Mapping<T>
    {
        private static readonly Dictionary<int, int> mapping = new Dictionary<int, int>();

        public static void Add(int from, int to)
        {
            lock (mapping)
            {
                mapping[from] = to;
            }
        }

        public static bool Mapped(int id)
        {
            lock (mapping)
            {
                return mapping.ContainsKey(id);
            }
        }

        public static int GetMapping(int id)
        {
            lock (mapping)
            {
                return mapping[id];
            }
        }
    }
}
