// Replacement for the XPathReader library: reads forward through an XmlReader, stopping at the
// elements whose absolute path is in an XPathCollection.
using System.Collections.Generic;
using System.Xml;

namespace MyXPathReader
{
    public class XPathReader
    {
        private readonly XmlReader reader;
        private readonly XPathCollection paths;
        private readonly List<string> elementPath = new List<string>();
        private bool positioned;

        public XPathReader(XmlReader reader, XPathCollection paths)
        {
            this.reader = reader;
            this.paths = paths;
        }

        public string Name
        {
            get { return reader.Name; }
        }

        /// <summary>
        /// Moves to the next element that matches one of the paths; false at the end of the document.
        /// </summary>
        public bool ReadUntilMatch()
        {
            while (true)
            {
                if (!positioned && !reader.Read()) return false;
                positioned = false;
                if (reader.EOF) return false;
                if (reader.NodeType != XmlNodeType.Element) continue;

                elementPath.RemoveRange(reader.Depth, elementPath.Count - reader.Depth);
                elementPath.Add(reader.LocalName);
                for (int id = 0; id < paths.Count; id++)
                {
                    if (Match(id)) return true;
                }
            }
        }

        /// <summary>
        /// Whether the current element matches the path with this id.
        /// </summary>
        public bool Match(int id)
        {
            return reader.NodeType == XmlNodeType.Element && paths.Matches(id, elementPath);
        }

        /// <summary>
        /// The current element with its content; the reader moves past it.
        /// </summary>
        public string ReadOuterXml()
        {
            string xml = reader.ReadOuterXml();
            positioned = true;
            return xml;
        }
    }
}
