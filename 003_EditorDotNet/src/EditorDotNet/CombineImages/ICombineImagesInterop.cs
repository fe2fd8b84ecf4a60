using System.Collections.Generic;
using System.Windows;
using CodeGeneration;

namespace EditorDotNet.CombineImages
{
  [GenerateInteropInterface]
  public interface ICombineImagesInterop
  {
    void ShowCombineImagesDialog(List<string> selectedImages, List<string> templatePaths);

    /// <summary>
    /// show DropZone Edit Hint by the given location and directing button
    /// </summary>
    /// <param name="dropZoneRegion"></param>
    void ShowDropZoneEditHint(Rect dropZoneRegion);

    void HideDropZoneEditHint();

    void ShowTemplateError(List<string> templateNames);

    void ShowTemplateObjectError(string templateName);

    /// <summary>
    /// Show the add new section pop up for the given section at the given region
    /// </summary>
    /// <param name="sectionRegion">The area for the popup to base its location off of</param>
    /// <param name="templateJsonText">The working template's json to determine where it can place the new source section</param>
    /// <param name="clickedSectionID">The clicked section's ID</param>
    void ShowAddSectionPopUp(Rect sectionRegion, string templateJsonText, string clickedSectionID);

    /// <summary>
    /// Show the more options pop up for the given section at the given region
    /// </summary>
    /// <param name="sectionRegion">The area for the popup to base its location off of</param>
    /// <param name="clickedSectionId">The clicked section's ID</param>
    void ShowMoreSectionPopUp(Rect sectionRegion, string clickedSectionId);

    void HideSectionControlPopups();
    CombineImagesLayoutParameters LoadTemplate(string templateFileName);

    /// <summary>
    /// Fetch drop zone image scale settings to initial the UI, if any.
    /// </summary>
    void InitializeDropZoneImageScale();
  }
}
