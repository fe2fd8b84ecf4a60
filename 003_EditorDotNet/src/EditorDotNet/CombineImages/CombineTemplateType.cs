using CodeGeneration;

namespace EditorDotNet.CombineImages
{
  // We will figure out which template to apply when OK is pressed
  [GenerateInteropDataObject(StringType.InteropString)]
  public enum CombineTemplateType
  {
    CreateImageFromTemplate,  // Create new image -or- Apply to current image
    ApplyTemplateToImage,     // Apply to current image -or- Create new image
    CombineImagesFromTemplate,// Create combined image -or- Create new image
    InvalidSelection           // Nothing applicable for anything else
  }
}
