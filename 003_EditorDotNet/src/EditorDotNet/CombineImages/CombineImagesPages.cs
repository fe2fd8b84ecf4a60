namespace EditorDotNet.CombineImages
{
  // used for the main display view
  public enum CombineImagesPages
  {
    TemplatePicker,
    ClassicReorder,
    TemplateReorder
  }
}
