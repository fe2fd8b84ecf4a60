/*
 * Whether a created-by name uses the default value or a custom one.
 */
namespace EditorDotNet.CombineImages.ViewModels
{
  public enum CreatedByNameType
  {
    Default,
    Custom
  }
}
