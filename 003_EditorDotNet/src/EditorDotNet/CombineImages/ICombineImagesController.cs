using System.Collections.Generic;
using System.Windows;
using CodeGeneration;
using EditorDotNet.CombineImages.ViewModels;

namespace EditorDotNet.CombineImages
{
  [GenerateInteropController]
  public interface ICombineImagesController
  {
    /// <summary>
    /// Figure out the combine template type for the current selection based on number of images in the document/selected, allowed,
    /// and if we have the TemplatePicker open yet
    /// </summary>
    /// <returns>one of the CombineTemplateType enum values</returns>
    CombineTemplateType CombineTemplateTypeForCurrentSelection();

    /// <summary>
    /// Create a new combined image from the given CombineImageInfo list and template
    /// </summary>
    /// <param name="itemInfos"></param>
    /// <param name="templateParameters"></param>
    void CombineSelectedImages(List<CombineImagesItemInfo> itemInfos, CombineImagesLayoutParameters templateParameters);

    /// <summary>
    /// Calculate the area of given setup
    /// </summary>
    /// <param name="itemInfos"></param>
    /// <param name="templateParameters"></param>
    /// <returns></returns>
    int GetCombinedImageArea(List<CombineImagesItemInfo> itemInfos, CombineImagesLayoutParameters templateParameters);

    /// <summary>
    /// Figure out what to show given the current number of images in the document/selected, if allowed, and if combine image is open.
    /// </summary>
   void DetermineCombineImageDisplay();

   /// <summary>
   /// Create a new combined image from the given images and selected template
   /// </summary>
    void CombineNewFromTemplate();

    /// <summary>
    /// creating a new combined from a given template.
    /// </summary>
    /// <param name="templateParameters"></param>
    void CreateNewFromTemplate(CombineImagesLayoutParameters templateParameters);

    /// <summary>
    /// Update global settting, if any, with a new drop zone image scale type.
    /// </summary>
    /// <param name="imageScaleType"></param>
    void UpdateSettingDropZoneImageScale(DropZoneImageScaleType imageScaleType);

    /// <summary>
    /// Return the size of the embedded image within a combined image based on the
    /// current sections and the position of the embedded image.  The size will
    /// return as zero if there is no embedded image.
    /// </summary>
    /// <returns></returns>
    Size GetCombinedImagesDocSize();
  }
}
