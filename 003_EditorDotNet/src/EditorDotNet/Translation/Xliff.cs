/*
 * Root of a parsed XLIFF document: the version given to the constructor and one translation data
 * entry per file element, starting with an empty list.
 */
using System.Collections.Generic;

namespace EditorDotNet.Translation
{
    public class Xliff
    {
        public Xliff(string version)
        {
            Version = version;
            TranslationData = new List<TranslationData>();
        }

        public string ProjectName { get; set; }
        public string Version { get; set; }
        public List<TranslationData> TranslationData { get; set; }
    }
}
