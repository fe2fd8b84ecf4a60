/*
 * Supplies the body of the partial ShowDialog declared in the main interop file. It builds the
 * dialog's view model from the interop's fields, container-resolved services and the caller's
 * images and templates, and opens the dialog. Without this body, C# would drop calls to ShowDialog
 * entirely.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EditorDotNet.CombineImages.ViewModels;
using EditorDotNet.Thumbnail;
using EditorDotNet.ToolThemes;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.CombineImages
{
    public partial class CombineImagesInterop
    {
        partial void ShowDialog(List<string> selectedImages, List<string> templatePaths, ObservableCollection<TemplateGalleryItemVm> templates)
        {
            // The services are resolved from the container each time the dialog opens, not cached
            // on the interop.
            var viewModel = new CombineImagesDialogVm(_combineImagesController,
                DependencyContainer.Resolve<IThumbnailHelper>(),
                DependencyContainer.Resolve<IToolThemeManager>(),
                DependencyContainer.Resolve<ITrackerbirdController>(),
                _registryConfig,
                _serializer,
                selectedImages,
                templates,
                templatePaths);

            var dialog = new CombineImagesDialog { DataContext = viewModel };
            // The dialog is shown against the handle of the host's parent window, which is
            // resolved from the container.
            dialog.ShowDialog(DependencyContainer.Resolve<IParentWindowWrapper>().Handle);
        }
    }
}
