/*
 * Lets the user pick one .snagtz file in an open-file dialog and passes its path to the template
 * controller to install; any result other than OK returns without touching the controller.
 */
using EditorDotNet.CombineImages;
using SnagitCommonDotNetRes;
using System.Windows.Forms;

namespace EditorDotNet.TopPanel.Menu
{
    internal class TemplateImporter : ITemplateImporter
    {
        public void ImportTemplates(ITemplateController templateController)
        {
            string templatesFileDescription = $"{Resources.ImportTemplatesFilterLabel} (*.snagtz)";
            string filter = $"{templatesFileDescription}|*.snagtz";
            OpenFileDialog ofd = new OpenFileDialog { Filter = filter, Multiselect = false };
            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            templateController.InstallTemplatesAndShowDialog(ofd.FileName);
        }
    }
}
