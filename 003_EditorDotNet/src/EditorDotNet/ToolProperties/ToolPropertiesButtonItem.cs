/*
 * Plain holder for a tool-properties button's command, tooltip text and a Geometry path.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace EditorDotNet.ToolProperties
{
    internal class ToolPropertiesButtonItem
    {
        public ICommand ButtonCommand { get; set; }
        public string ToolTip { get; set; }
        public Geometry Path { get; set; }
    }
}
