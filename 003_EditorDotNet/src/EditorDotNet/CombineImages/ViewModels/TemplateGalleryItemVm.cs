namespace EditorDotNet.CombineImages.ViewModels
{
    /// <summary>
    /// Inherits from TemplateVm, allows wrapping the base TemplateVm to add more UI-friendly stuff
    /// </summary>
    public class TemplateGalleryItemVm : TemplateVm
    {
    }
}
