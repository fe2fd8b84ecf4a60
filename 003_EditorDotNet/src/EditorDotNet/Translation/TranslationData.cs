/*
 * One file section of an XLIFF document: languages, data type, original path and its translation
 * units. The unit list starts empty so the parser can add to it directly.
 */
using System.Collections.Generic;

namespace EditorDotNet.Translation
{
    public class TranslationData
    {
        public TranslationData()
        {
            CalloutTranslationData = new List<CalloutTranslationData>();
        }

        public string ProjectName { get; set; }
        public string SourceLanguage { get; set; }
        public string TargetLanguage { get; set; }
        public string DataType { get; set; }
        public string OriginalFilePath { get; set; }
        public List<CalloutTranslationData> CalloutTranslationData { get; set; }
    }
}
