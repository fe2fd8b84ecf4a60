using EditorDotNet.CombineImages;
using System.Reflection.Emit;
using TechSmith.Hyde.Common;
using TechSmith.SnagitEditor.Core.Templates;
using TechSmith.SnagitEditor.Documents;

namespace EditorDotNet.TopPanel.Menu
{
    /// <summary>
    /// Implementations of this interface will import templates into a TemplateController
    /// </summary>
    interface ITemplateImporter
    {
        /// <summary>
        /// MenuCommandsProvider passes in its injected controller each time the menu import runs.
        /// </summary>
        void ImportTemplates(ITemplateController templateController);
    }
}
