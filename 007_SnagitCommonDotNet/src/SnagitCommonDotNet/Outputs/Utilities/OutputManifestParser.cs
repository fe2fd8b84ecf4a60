/*
 * Loads manifest XML in the constructor, where malformed text throws XmlException to the caller.
 * It then turns each child of the root element into an entry, dropping any child that lacks the
 * expected pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SnagitCommonDotNet.Outputs.Utilities
{
    /// <summary>
    /// A value type: a default instance has null id, versions and URL.
    /// </summary>
    internal struct OutputManifestEntry
    {
        public string Id { get; set; }
        public Version Version { get; set; }
        public Version ArchitectureVersion { get; set; }
        public string PackageUrl { get; set; }
    }

    internal class OutputManifestParser
    {
        private readonly XmlDocument _manifestXml = new XmlDocument();

        public OutputManifestParser(string manifestXml)
        {
            _manifestXml.LoadXml(manifestXml);
        }

        public IEnumerable<OutputManifestEntry> GetManifestEntries()
        {
            var list = new List<OutputManifestEntry>();

            // Each direct child is expected to have an id attribute plus version,
            // architectureVersion and file child elements.
            foreach (XmlNode node in _manifestXml.DocumentElement.ChildNodes)
            {
                try
                {
                    var nodeChildren = node.ChildNodes.OfType<XmlNode>();
                    // A missing attribute or child element causes a null dereference, and bad
                    // version text makes Version.Parse throw. Both are caught below.
                    var entry = new OutputManifestEntry
                    {
                        Id = node.Attributes["id"].InnerText,
                        Version = Version.Parse(nodeChildren.FirstOrDefault(x => x.Name == "version").InnerText),
                        ArchitectureVersion = Version.Parse(nodeChildren.FirstOrDefault(x => x.Name == "architectureVersion").InnerText),
                        PackageUrl = nodeChildren.FirstOrDefault(x => x.Name == "file").InnerText
                    };

                    list.Add(entry);
                }
                catch
                {
                    // Bad nodes are dropped silently, so a manifest whose nodes are all bad yields
                    // an empty list.
                    continue;
                }
            }

            return list;
        }
    }
}
