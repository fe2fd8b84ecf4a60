using System.Collections.Generic;
using EditorDotNet.ToolProperties;

namespace EditorDotNet.ToolThemes
{
    /// <summary>Quickstyles are the same when they draw the same (PaintPropertiesUtils.IsConsistent), whatever their flags.</summary>
    public sealed class QuickStylesComparer : IEqualityComparer<PaintPropertiesVm>
    {
        public bool Equals(PaintPropertiesVm x, PaintPropertiesVm y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            return x != null && y != null && x.IsConsistent(y);
        }

        /// <summary>Only the tool: equal quickstyles share it; IsConsistent decides the rest.</summary>
        public int GetHashCode(PaintPropertiesVm obj) => obj == null ? 0 : (int)obj.ToolMode;
    }
}
