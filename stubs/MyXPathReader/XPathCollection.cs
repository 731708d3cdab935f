// Replacement for the XPathReader library: the set of absolute element paths to look for.
using System.Collections.Generic;

namespace MyXPathReader
{
    public class XPathCollection
    {
        private readonly List<string[]> paths = new List<string[]>();

        /// <summary>
        /// Adds an absolute path such as "/*/users/User" ('*' matches any name); returns its id.
        /// </summary>
        public int Add(string path)
        {
            paths.Add(path.Trim('/').Split('/'));
            return paths.Count - 1;
        }

        internal bool Matches(int id, IList<string> elementPath)
        {
            string[] steps = paths[id];
            if (steps.Length != elementPath.Count) return false;
            for (int i = 0; i < steps.Length; i++)
            {
                if (steps[i] != "*" && steps[i] != elementPath[i]) return false;
            }
            return true;
        }

        internal int Count
        {
            get { return paths.Count; }
        }
    }
}
