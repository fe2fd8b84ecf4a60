using EditorDotNet.ToolProperties;

namespace EditorDotNet
{
    public partial class PaintPropertiesVm
    {
        /// <summary>The quickstyle's tooltip in the tool galleries (tool, colours, sizes); stamp quickstyles add file and category.</summary>
        public virtual string ToolTip => PaintPropertiesUtils.GetTooltip(this);

        /// <summary>While set, the tool properties panel is changing these properties itself and ignores the host's updates.</summary>
        public bool SuspendPropertyUpdates { get; set; }
    }
}
