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
    }


}
