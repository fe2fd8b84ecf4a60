/*
 * Plain data record of a redaction category, its enabled state and match count, tagged with
 * GenerateInteropDataObject.
 */
using CodeGeneration;

namespace EditorDotNet.ToolProperties.SmartRedact
{
    [GenerateInteropDataObject(StringType.None)]
    public class SmartRedactCategoryItem
    {
        public SmartRedactCategory Category { get; set; }
        public bool Enabled { get; set; }
        public int NbMatches { get; set; }
    }
}
