using TechSmith.Hyde.Common;
using CodeGeneration;
using System.Collections.Generic;

namespace EditorDotNet.Zoom
{
    #region Interface IZoomInterop
    [GenerateInteropInterface]
    public interface IZoomInterop
    {
        bool    ShrinkToFitNewDocuments { get; set; }

        void UpdateZoomLevels(List<int> zoomLevels, bool snapToTicks);
        /// <summary>
        /// Set zoom value
        /// </summary>
        /// <param name="index">the index of the item selected</param>
        void SetZoomValueByIndex(int index);

        /// <summary>
        /// Takes the zoom amount itself, unlike SetZoomValueByIndex, which takes a list position.
        /// </summary>
        void SetZoomValue(int zoomValue);
    }
    #endregion

    #region Interface IZoomController
    /// <summary>
    /// Calls in the other direction from IZoomInterop: the zoom UI reports user actions through
    /// these handlers.
    /// </summary>
    [GenerateInteropController]
    public interface IZoomController
    {
        #region Event Handlers
        /// <summary>
        /// Event handler for zoom value change
        /// </summary>
        void OnZoomValueChanged(int newZoomValue);

        /// <summary>
        /// Event handler for click on button
        /// </summary>
        void OnFitToScreen();

        /// <summary>
        /// Event handler for checking or unchecking the Shrink to Fit setting
        /// </summary>
        /// <param name="bShrinkToFit">true if we should shrink the images, false otherwise</param>
        void SetShrinkToFit(bool bShrinkToFit);
        #endregion
    }
    #endregion
}
