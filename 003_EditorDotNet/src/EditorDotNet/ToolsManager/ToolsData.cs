using System.Collections.Generic;
using EditorDotNet.TopPanel;
using SnagitCommonDotNet.VisualProps;
using ToolsManager;


namespace EditorDotNet.ToolsManager
{
    public class ToolsData
    {
        public PaintPropertiesVm CurrentGlobalProperties {get; set;}
        public List<ToolBarItemVm> ToolBarItems { get; set;}


        public List<PaintPropertiesVm> Properties { get; set; }


        public List<ToolMode> PropertyToolModes { get; set; }


        public ToolMode CurrentToolMode { get; set; }


        /// <summary>The version of the tools data written (2 since Tools2.xml); -1 in files older than the version.</summary>
        public int Version { get; set; } = -1;
    }


}
