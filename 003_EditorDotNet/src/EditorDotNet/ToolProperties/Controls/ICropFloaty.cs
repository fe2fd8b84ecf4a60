using CodeGeneration;

namespace EditorDotNet.ToolProperties
{
    /// <summary>The host shows the crop tool's apply/cancel floaty at a point of the canvas (or hides it).</summary>
    [GenerateInteropInterface]
    public interface ICropFloaty
    {
        void Show(bool show, int x, int y);
    }
}
