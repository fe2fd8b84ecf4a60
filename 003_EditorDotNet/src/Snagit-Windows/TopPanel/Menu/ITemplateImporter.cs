using EditorDotNet.CombineImages;
using System.Reflection.Emit;
using ObsaDex.Hyde.Common;
using ObsaDex.SnagitEditor.Core.Templates;
using ObsaDex.SnagitEditor.Documents;

namespace EditorDotNet.TopPanel.Menu
{
    /// <summary>
    /// Implementations of this interface will import templates into a TemplateController
    /// </summary>
    interface ITemplateImporter
    {
        void ImportTemplates(ITemplateController templateController);
    }
}
