using CodeGeneration;

namespace Zoom
{
    [GenerateInteropController]
    public partial interface IZoomController
    {
        /// <summary>
        /// This call carries no zoom value, so the fitted level is found by the implementer, not
        /// passed in as with OnZoomValueChanged.
        /// </summary>
        void OnFitToScreen();

        /// <summary>
        /// This method is called by the interop layer when the user manipulates the zoom user interface. The new zoom
        /// value will be set in the Zoom Manager which will automatically update the associated user interface elements.
        /// </summary>
        void OnZoomValueChanged(int newZoomValue);

        /// <summary>
        /// An event raised when the shrink to fit changes
        /// </summary>
        /// <param name="bShrinkToFit">if true zoom and shrink to fit should be displayed</param>
        void SetShrinkToFit(bool bShrinkToFit);
    }
}
