using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeGeneration.Classification;
using EditorDotNet.Canvas;
using EditorDotNet.Commands;
using EditorDotNet.CreateGifDialog;
using EditorDotNet.DocumentSize;
using EditorDotNet.NewImageDialog;
using EditorDotNet.Zoom;
using EditorDotNet.InformationDialog;
using EditorDotNet.Effects;
using EditorDotNet.Stamps;
using EditorDotNet.ToolGallery;
using EditorDotNet.ToolProperties;
using EditorDotNet.ToolProperties.Document;
using EditorDotNet.ToolThemes;
using EditorDotNet.Translation;
using EditorDotNet.Utils;
using EditorDotNet.Utils.DeepLink;
using EditorDotNet.VideoFromImages;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.VideoFromImages;
using SnagitCommonDotNet.Progress;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.DependencyInjection;
using Unity.Injection;
using Unity.Lifetime;
// tray, bottom panel, combine videos, file dialogs and the library
using System.Windows.Threading;
using EditorDotNet.BottomPanel.Tray;
using EditorDotNet.CombineVideos;
using EditorDotNet.DeleteFileDialog;
using EditorDotNet.DetailsView;
using EditorDotNet.NavigationPanel;
using EditorDotNet.Tagging;
using EditorDotNet.Thumbnail;
using Library;
using Library.Moving;
using Library.UI;
using SnagitCommonDotNet.Settings;

namespace EditorDotNet
{
    /// <summary>
    /// The editor's start: registers the editor's classes in the one container, so that the host can resolve each
    /// <c>*Interop</c> it calls (and the classes constructor-injected into them). Called where the host starts the
    /// .NET side, after SnagitCommonDotNet.Utilities.DependencyInjection.Initialize (which registers 007's classes).
    /// Each editor job adds its classes here.
    /// </summary>
    public static class EditorDependencyInjection
    {
        /// <summary>Registers the editor's classes in <see cref="Dependency.DependencyContainer"/>.</summary>
        public static void RegisterEditor()
        {
            RegisterEditor(Dependency.DependencyContainer);
        }

        public static void RegisterEditor(IDependencyContainer container)
        {
            // Editor state and the host's window
            container.RegisterType<EditorStateManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IEditorStateManagerInterop, EditorStateManager>();
            container.RegisterType<ParentWindowWrapper>(new ContainerControlledLifetimeManager());
            container.RegisterType<IParentWindowWrapper, ParentWindowWrapper>();
            container.RegisterType<IForegroundStateProvider, ParentWindowWrapper>();

            // The canvas tooltip and the Edit menu commands the host forwards to the focused .NET control
            container.RegisterType<CanvasInterop>(new ContainerControlledLifetimeManager());
            container.RegisterType<ICanvasInterop, CanvasInterop>();
            container.RegisterType<WindowCommandManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IWindowCommandManagerInterop, WindowCommandManager>();

            // The short information dialog over the editor
            container.RegisterType<IInformationDialog, InformationDialog.InformationDialog>();

            // "Command already run" flags in the registry
            container.RegisterType<IRegistryKeyWrapper, RegistryKeyWrapper>();
            container.RegisterType<ICommandStore, CommandStoreImpl>(new ContainerControlledLifetimeManager());
            container.RegisterType<CommandHistory>(new ContainerControlledLifetimeManager());
            container.RegisterType<ICommandHistory, CommandHistory>();

            // Callout translation
            container.RegisterType<TranslationInterop>(new ContainerControlledLifetimeManager());
            container.RegisterType<ITranslationInterop, TranslationInterop>();

            // Deep links (asset import from the asset store)
            container.RegisterType<IProgressBar, AssetStoreProgressBar>();
            container.RegisterType<IAssetStoreDownloader, AssetStoreDownloader>();
            container.RegisterType<DeepLinkHandler>(new ContainerControlledLifetimeManager());
            container.RegisterType<IDeepLinkInterop, DeepLinkHandler>();

            // Stamps
            container.RegisterType<IStoreStampDirectoryTranslator, StoreStampDirectoryTranslator>();

            // Video from images
            container.RegisterType<EditorVideoFromImagesViewModel>(new ContainerControlledLifetimeManager());
            container.RegisterType<IEditorVideoFromImagesInterop, EditorVideoFromImagesViewModel>();
            container.RegisterType<IVideoFromImagesInterop, EditorVideoFromImagesViewModel>(); // one video-from-images state in the editor

            // Menus, top panel, onboarding, messages, share, zoom and document dialogs
            container.RegisterType<DocumentSizeVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<IDocumentSizeInterop, DocumentSizeVm>();
            container.RegisterType<ZoomVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<IZoomInterop, ZoomVm>();
            container.RegisterType<INewImageDialog, NewImageDialog.NewImageDialog>();
            container.RegisterType<ICreateGifDialog, CreateGifDialog.CreateGifDialog>();
            container.RegisterType<Onboarding.OnboardingVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<Options.OptionsDialogVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<Options.IEditorOptionsInterop, Options.DotNetEditorOptions>();
            container.RegisterType<InAppMessaging.InAppMessageProcessor>(new ContainerControlledLifetimeManager());
            container.RegisterType<InAppMessaging.IInAppMessagingInterop, InAppMessaging.InAppMessageProcessor>();
            container.RegisterType<InAppMessaging.IInAppMessageProcessor, InAppMessaging.InAppMessageProcessor>();
            container.RegisterType<Share.EditorShareManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<Share.IEditorShareManagerInterop, Share.EditorShareManager>();
            container.RegisterType<Share.IEditorShareManager, Share.EditorShareManager>();
            container.RegisterType<Share.IImporter, Share.OneDriveImporter>();
            container.RegisterType<TopPanel.Menu.Debug.DebugMenu>(new ContainerControlledLifetimeManager());
            container.RegisterType<TopPanel.Menu.Debug.IDebugMenu, TopPanel.Menu.Debug.DebugMenu>();
            container.RegisterType<TopPanel.Menu.Debug.IDebugMenuInterop, TopPanel.Menu.Debug.DebugMenu>();
            container.RegisterType<Utils.ICanvasColorDialog, Utils.CanvasColorDialog>();
            container.RegisterType<SnagitCommonDotNet.OCR.OcrResultVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<TopPanel.LibraryConversion.LibraryConverter>(new ContainerControlledLifetimeManager());
            container.RegisterType<TopPanel.LibraryConversion.ILibraryConverter, TopPanel.LibraryConversion.LibraryConverter>();
            container.RegisterType<TopPanel.LibraryConversion.ILibraryConvertHelper, TopPanel.LibraryConversion.LibraryConverter>();
            container.RegisterType<TopPanel.LibraryConversion.ILibraryIconConverter, TopPanel.LibraryConversion.LibraryIconConverter>();
            // The footer and the bottom panel, which take the document size, zoom, share and tools registered above
            container.RegisterType<BottomPanel.Footer.FooterManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<BottomPanel.Footer.IFooter, BottomPanel.Footer.FooterManager>();
            container.RegisterType<BottomPanel.Footer.IFooterInterop, BottomPanel.Footer.FooterManager>();
            container.RegisterType<BottomPanel.DotNetBottomPanel>(new ContainerControlledLifetimeManager());
            container.RegisterType<BottomPanel.IBottomPanelInterop, BottomPanel.DotNetBottomPanel>();
            // The menu (EditorMenuVm: IEditorMenuInterop, MenuCommandsProvider) and the top panel (DotNetTopPanel: ITopPanelInterop,
            // TopPanelControlsVm) register themselves with [DependencyResolution] (below).
            // Tools, quickstyles, favourites, stamps, tool themes, crop floaty, context menus
            container.RegisterType(typeof(ISerializer<>), typeof(JsonSerializerWrapper<>));
            container.RegisterType<IFontUtils, FontUtilsWrapper>(new ContainerControlledLifetimeManager());
            container.RegisterType<IPrivateFontCollectionWrapper, PrivateFontCollectionWrapper>();
            container.RegisterType<IFontFileHelpers, FontFileHelpers>();
            container.RegisterType<ICultureRetriever, CultureRetiever>();
            container.RegisterType<IStampSearcher, StampSearcher>();
            container.RegisterType<StampGalleryManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IStampGallery, StampGalleryManager>();
            container.RegisterType<IStampGalleryInterop, StampGalleryManager>();
            container.RegisterType<SimplifyGallery>(new ContainerControlledLifetimeManager());
            container.RegisterType<ISimplifyGallery, SimplifyGallery>();
            container.RegisterType<FavoritesProvider>(new ContainerControlledLifetimeManager());
            container.RegisterType<IFavoritesProvider, FavoritesProvider>();
            container.RegisterType<IFavoritesInterop, FavoritesProvider>();
            container.RegisterType<QuickstyleProvider>(new ContainerControlledLifetimeManager());
            container.RegisterType<IQuickstyleProvider, QuickstyleProvider>();
            container.RegisterType<ToolThemeConstants>(new ContainerControlledLifetimeManager(), new InjectionConstructor(typeof(ISnagitPaths)));
            container.RegisterType<ToolThemeManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IToolThemeManager, ToolThemeManager>();
            container.RegisterType<IThemeManagerInterop, ToolThemeManager>();
            container.RegisterType<CropFloatyVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<ICropFloaty, CropFloatyVm>();
            container.RegisterType<ISelectAllObjects, SelectAllVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<IInteropContextMenu, InteropContextMenu>();
            container.RegisterType<PaintControlProperties>(new ContainerControlledLifetimeManager());
            container.RegisterType<IPaintControlProperties, PaintControlProperties>();
            container.RegisterType<IPaintControlPropertiesInterop, PaintControlProperties>();
            container.RegisterType<DocumentPropertiesVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<IDocumentPropertiesInterop, DocumentPropertiesVm>();
            container.RegisterType<EffectsPanelControlsVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<IEffectsInterop, EffectsPanelControlsVm>();
            // The tool controls, tools manager (Tools2.xml), simplify palettes, organize stamps and side panel register
            // themselves by [DependencyResolution] (below): ToolControlsVm as IToolControlsVm/IToolSwitcher,
            // DotNetToolsManager as IToolsManagerInterop, ToolsDataSerializer, SimplifyColorPaletteManager, OrganizeStampsDialogVm, DotNetSidePanel.

            // Tray, bottom panel, combine videos, file dialogs and the library.
            // TrayManager (ITray, ITrayInterop, ITrayToolTipBuilder) registers itself through [DependencyResolution].
            container.RegisterInstance<IDispatcher>(new DispatcherWrapper(Dispatcher.CurrentDispatcher));
            container.RegisterType<AppSettingsProvider>(new ContainerControlledLifetimeManager());
            container.RegisterType<IAppSettingsProvider, AppSettingsProvider>();
            container.RegisterInstance<ILibraryStore>(new LibraryStore());
            container.RegisterType<LibraryManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<ILibraryManager, LibraryManager>();
            container.RegisterType<IOpenLibraryFileHandler, TrayManager>();
            container.RegisterType<ThumbnailHelper>(new ContainerControlledLifetimeManager());
            container.RegisterType<IThumbnailHelper, ThumbnailHelper>();
            container.RegisterType<CombineVideosController>(new ContainerControlledLifetimeManager());
            container.RegisterType<CombineVideos.CombineVideos>(new ContainerControlledLifetimeManager());
            container.RegisterType<ICombineVideos, CombineVideos.CombineVideos>();
            container.RegisterType<VideoPlaybackControls.IVideoPlaybackInterop, VideoPlaybackControls.DotNetVideoPlaybackControls>(new ContainerControlledLifetimeManager());
            container.RegisterType<IDeleteFileDialog, DeleteFileDialog.DeleteFileDialog>();
            container.RegisterType<DetailsViewModel>(new ContainerControlledLifetimeManager());
            container.RegisterType<IDetailsView, DetailsViewModel>();
            container.RegisterType<SelectedDocumentTagsVm>(new ContainerControlledLifetimeManager());
            container.RegisterType<ITaggingInterop, SelectedDocumentTagsVm>();
            container.RegisterType<DotNetNavigationPanel>(new ContainerControlledLifetimeManager());
            container.RegisterType<INavigationPanelInterop, DotNetNavigationPanel>();

            // Combine images into a template: the dialog, the section popups, the edit hint, the stored
            // settings (CombineDialogProperties.json and the editor's other JSON settings in the user's settings folder), the
            // culture the template titles are shown in (ISettingsSerializer<> is 007's registration, ICultureRetriever is above)
            container.RegisterType<CombineImages.ICombineImagesEditHint, CombineImages.CombineImagesEditHint>(new ContainerControlledLifetimeManager());
            container.RegisterType<CombineImages.CombineImagesInterop>(new ContainerControlledLifetimeManager());
            container.RegisterType<CombineImages.ICombineImagesInterop, CombineImages.CombineImagesInterop>();

            RegisterDependencyResolutions(container, typeof(EditorDependencyInjection).Assembly);
        }

        /// <summary>
        /// Registers each class marked <c>[DependencyResolution(typeof(X))]</c> once (one instance) and under every X it names.
        /// </summary>
        public static void RegisterDependencyResolutions(IDependencyContainer container, Assembly assembly)
        {
            foreach (var type in LoadableTypes(assembly).Where(t => t.IsClass && !t.IsAbstract))
            {
                var resolutions = type.GetCustomAttributes(typeof(DependencyResolutionAttribute), false)
                                      .Cast<DependencyResolutionAttribute>()
                                      .ToList();
                if (resolutions.Count == 0)
                {
                    continue;
                }

                container.RegisterType(type, type, new ContainerControlledLifetimeManager());
                // A class that names itself keeps the one-instance registration above.
                foreach (var resolution in resolutions.Where(r => r.ResolvedAs != type))
                {
                    container.RegisterType(resolution.ResolvedAs, type);
                }
            }
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types whose base lives in an assembly that cannot be loaded here (e.g. WPF windows off Windows).
                return e.Types.Where(t => t != null);
            }
        }
    }
}
