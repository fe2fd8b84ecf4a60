// Accessors of Resources.resx (written in the shape that the resource generator gives, public).
using System.Globalization;
using System.Resources;

namespace SnagitCommonDotNetRes
{
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources() { }

        public static ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new ResourceManager("SnagitCommonDotNetRes.Resources", typeof(Resources).Assembly));

        public static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        /// <summary>Looks up "Beta version".</summary>
        public static string AboutBetaVersion => ResourceManager.GetString("AboutBetaVersion", resourceCulture);

        /// <summary>Looks up "This copy is licensed to:".</summary>
        public static string AboutDlgLicensedCopyMessage => ResourceManager.GetString("AboutDlgLicensedCopyMessage", resourceCulture);

        /// <summary>Looks up "Multi-user license".</summary>
        public static string AboutMultiUserLicense => ResourceManager.GetString("AboutMultiUserLicense", resourceCulture);

        /// <summary>Looks up "Unregistered version".</summary>
        public static string AboutUnregisterdVersion => ResourceManager.GetString("AboutUnregisterdVersion", resourceCulture);

        /// <summary>Looks up "Add Stamps".</summary>
        public static string AddStampsDialogTitle => ResourceManager.GetString("AddStampsDialogTitle", resourceCulture);

        /// <summary>Looks up "All stamp files ({0})".</summary>
        public static string AllStampFileTypes => ResourceManager.GetString("AllStampFileTypes", resourceCulture);

        /// <summary>Looks up "Animated GIF".</summary>
        public static string AnimatedGif => ResourceManager.GetString("AnimatedGif", resourceCulture);

        /// <summary>Looks up "Apply Template".</summary>
        public static string ApplyTemplateButtonText => ResourceManager.GetString("ApplyTemplateButtonText", resourceCulture);

        /// <summary>Looks up "Barbed".</summary>
        public static string ArrowStyleBarbed => ResourceManager.GetString("ArrowStyleBarbed", resourceCulture);

        /// <summary>Looks up "Equilateral".</summary>
        public static string ArrowStyleEquilateral => ResourceManager.GetString("ArrowStyleEquilateral", resourceCulture);

        /// <summary>Looks up "Line".</summary>
        public static string ArrowStyleLine => ResourceManager.GetString("ArrowStyleLine", resourceCulture);

        /// <summary>Looks up "Rounded".</summary>
        public static string ArrowStyleRounded => ResourceManager.GetString("ArrowStyleRounded", resourceCulture);

        /// <summary>Looks up "Downloading from the asset store".</summary>
        public static string AssetStoreDownloadProgressTitle => ResourceManager.GetString("AssetStoreDownloadProgressTitle", resourceCulture);

        /// <summary>Looks up "Background color".</summary>
        public static string BackgroundColor => ResourceManager.GetString("BackgroundColor", resourceCulture);

        /// <summary>Looks up "Background".</summary>
        public static string BackgroundLabel => ResourceManager.GetString("BackgroundLabel", resourceCulture);

        /// <summary>Looks up "Pixelate".</summary>
        public static string BlurTypePixelate => ResourceManager.GetString("BlurTypePixelate", resourceCulture);

        /// <summary>Looks up "Smooth".</summary>
        public static string BlurTypeSmooth => ResourceManager.GetString("BlurTypeSmooth", resourceCulture);

        /// <summary>Looks up "Cancel".</summary>
        public static string CancelButtonText => ResourceManager.GetString("CancelButtonText", resourceCulture);

        /// <summary>Looks up "Image".</summary>
        public static string CaptureWindowImage => ResourceManager.GetString("CaptureWindowImage", resourceCulture);

        /// <summary>Looks up "Video".</summary>
        public static string CaptureWindowVideo => ResourceManager.GetString("CaptureWindowVideo", resourceCulture);

        /// <summary>Looks up "Combine".</summary>
        public static string CombineButtonText => ResourceManager.GetString("CombineButtonText", resourceCulture);

        /// <summary>Looks up "Create".</summary>
        public static string CombineCreateButtonText => ResourceManager.GetString("CombineCreateButtonText", resourceCulture);

        /// <summary>Looks up "All".</summary>
        public static string CombineImageTemplateDialogCategoryAll => ResourceManager.GetString("CombineImageTemplateDialogCategoryAll", resourceCulture);

        /// <summary>Looks up "Comparison".</summary>
        public static string CombineImageTemplateDialogCategoryComparison => ResourceManager.GetString("CombineImageTemplateDialogCategoryComparison", resourceCulture);

        /// <summary>Looks up "Frames".</summary>
        public static string CombineImageTemplateDialogCategoryFrames => ResourceManager.GetString("CombineImageTemplateDialogCategoryFrames", resourceCulture);

        /// <summary>Looks up "Fun".</summary>
        public static string CombineImageTemplateDialogCategoryFun => ResourceManager.GetString("CombineImageTemplateDialogCategoryFun", resourceCulture);

        /// <summary>Looks up "Multi-purpose".</summary>
        public static string CombineImageTemplateDialogCategoryMultiPurpose => ResourceManager.GetString("CombineImageTemplateDialogCategoryMultiPurpose", resourceCulture);

        /// <summary>Looks up "Reference".</summary>
        public static string CombineImageTemplateDialogCategoryReference => ResourceManager.GetString("CombineImageTemplateDialogCategoryReference", resourceCulture);

        /// <summary>Looks up "Steps".</summary>
        public static string CombineImageTemplateDialogCategorySteps => ResourceManager.GetString("CombineImageTemplateDialogCategorySteps", resourceCulture);

        /// <summary>Looks up "Timeline".</summary>
        public static string CombineImageTemplateDialogCategoryTimeline => ResourceManager.GetString("CombineImageTemplateDialogCategoryTimeline", resourceCulture);

        /// <summary>Looks up "Next".</summary>
        public static string CombineImageTemplateDialogNext => ResourceManager.GetString("CombineImageTemplateDialogNext", resourceCulture);

        /// <summary>Looks up "The combined image is too big. Reduce it to under {0}% of the size limit.".</summary>
        public static string CombinedImageTooBigWarningText => ResourceManager.GetString("CombinedImageTooBigWarningText", resourceCulture);

        /// <summary>Looks up "Overwrite".</summary>
        public static string CopyOverWriteDialogueOverwrite => ResourceManager.GetString("CopyOverWriteDialogueOverwrite", resourceCulture);

        /// <summary>Looks up "Save a Copy".</summary>
        public static string CopyOverWriteDialogueSaveCopy => ResourceManager.GetString("CopyOverWriteDialogueSaveCopy", resourceCulture);

        /// <summary>Looks up "New template".</summary>
        public static string CreateButtonDropDownNewTemplate => ResourceManager.GetString("CreateButtonDropDownNewTemplate", resourceCulture);

        /// <summary>Looks up "Combine images into a template".</summary>
        public static string CreateButtonDropDownNewTemplateSubText => ResourceManager.GetString("CreateButtonDropDownNewTemplateSubText", resourceCulture);

        /// <summary>Looks up "New video from images".</summary>
        public static string CreateButtonDropDownNewVideoFromImages => ResourceManager.GetString("CreateButtonDropDownNewVideoFromImages", resourceCulture);

        /// <summary>Looks up "Record a video while you talk through images".</summary>
        public static string CreateButtonDropDownNewVideoFromImagesSubText => ResourceManager.GetString("CreateButtonDropDownNewVideoFromImagesSubText", resourceCulture);

        /// <summary>Looks up "Custom layout".</summary>
        public static string CustomLayoutTemplateName => ResourceManager.GetString("CustomLayoutTemplateName", resourceCulture);

        /// <summary>Looks up "Custom".</summary>
        public static string CustomStampFolderName => ResourceManager.GetString("CustomStampFolderName", resourceCulture);

        /// <summary>Looks up "Fade".</summary>
        public static string CutOutFade => ResourceManager.GetString("CutOutFade", resourceCulture);

        /// <summary>Looks up "Saw".</summary>
        public static string CutOutSaw => ResourceManager.GetString("CutOutSaw", resourceCulture);

        /// <summary>Looks up "Sharktooth".</summary>
        public static string CutOutSharktooth => ResourceManager.GetString("CutOutSharktooth", resourceCulture);

        /// <summary>Looks up "Tear".</summary>
        public static string CutOutTear => ResourceManager.GetString("CutOutTear", resourceCulture);

        /// <summary>Looks up "Wave".</summary>
        public static string CutOutWave => ResourceManager.GetString("CutOutWave", resourceCulture);

        /// <summary>Looks up "Delete".</summary>
        public static string Delete => ResourceManager.GetString("Delete", resourceCulture);

        /// <summary>Looks up "Delete the color palette "{0}"?".</summary>
        public static string DeleteColorPaletteDialogText => ResourceManager.GetString("DeleteColorPaletteDialogText", resourceCulture);

        /// <summary>Looks up "No".</summary>
        public static string DeleteFileDialogNo => ResourceManager.GetString("DeleteFileDialogNo", resourceCulture);

        /// <summary>Looks up "Delete file".</summary>
        public static string DeleteFileDialogTitle => ResourceManager.GetString("DeleteFileDialogTitle", resourceCulture);

        /// <summary>Looks up "Yes".</summary>
        public static string DeleteFileDialogYes => ResourceManager.GetString("DeleteFileDialogYes", resourceCulture);

        /// <summary>Looks up "Are you sure you want to permanently delete these {0} files?".</summary>
        public static string DeleteFileMultipleMessage => ResourceManager.GetString("DeleteFileMultipleMessage", resourceCulture);

        /// <summary>Looks up "Are you sure you want to move these {0} files to the Recycle Bin?".</summary>
        public static string DeleteFileRecycleMultipleMessage => ResourceManager.GetString("DeleteFileRecycleMultipleMessage", resourceCulture);

        /// <summary>Looks up "Are you sure you want to move this file to the Recycle Bin?".</summary>
        public static string DeleteFileRecycleSingleMessage => ResourceManager.GetString("DeleteFileRecycleSingleMessage", resourceCulture);

        /// <summary>Looks up "Are you sure you want to permanently delete this file?".</summary>
        public static string DeleteFileSingleMessage => ResourceManager.GetString("DeleteFileSingleMessage", resourceCulture);

        /// <summary>Looks up "Language".</summary>
        public static string DetailsLanguage => ResourceManager.GetString("DetailsLanguage", resourceCulture);

        /// <summary>Looks up "Unknown language".</summary>
        public static string DetailsUnknownLanguage => ResourceManager.GetString("DetailsUnknownLanguage", resourceCulture);

        /// <summary>Looks up "-{0}+".</summary>
        public static string DigitLimitedValueNegative => ResourceManager.GetString("DigitLimitedValueNegative", resourceCulture);

        /// <summary>Looks up "{0}+".</summary>
        public static string DigitLimitedValuePositive => ResourceManager.GetString("DigitLimitedValuePositive", resourceCulture);

        /// <summary>Looks up "Bottom".</summary>
        public static string DirectionBottom => ResourceManager.GetString("DirectionBottom", resourceCulture);

        /// <summary>Looks up "Bottom left".</summary>
        public static string DirectionBottomLeft => ResourceManager.GetString("DirectionBottomLeft", resourceCulture);

        /// <summary>Looks up "Bottom right".</summary>
        public static string DirectionBottomRight => ResourceManager.GetString("DirectionBottomRight", resourceCulture);

        /// <summary>Looks up "Center".</summary>
        public static string DirectionCenter => ResourceManager.GetString("DirectionCenter", resourceCulture);

        /// <summary>Looks up "Left".</summary>
        public static string DirectionLeft => ResourceManager.GetString("DirectionLeft", resourceCulture);

        /// <summary>Looks up "Right".</summary>
        public static string DirectionRight => ResourceManager.GetString("DirectionRight", resourceCulture);

        /// <summary>Looks up "Top".</summary>
        public static string DirectionTop => ResourceManager.GetString("DirectionTop", resourceCulture);

        /// <summary>Looks up "Top left".</summary>
        public static string DirectionTopLeft => ResourceManager.GetString("DirectionTopLeft", resourceCulture);

        /// <summary>Looks up "Top right".</summary>
        public static string DirectionTopRight => ResourceManager.GetString("DirectionTopRight", resourceCulture);

        /// <summary>Looks up "This share destination does not support {0}.".</summary>
        public static string DisabledOutputTooltip => ResourceManager.GetString("DisabledOutputTooltip", resourceCulture);

        /// <summary>Looks up "animated GIFs".</summary>
        public static string DocTypeAnimatedGIF => ResourceManager.GetString("DocTypeAnimatedGIF", resourceCulture);

        /// <summary>Looks up "images".</summary>
        public static string DocTypeImage => ResourceManager.GetString("DocTypeImage", resourceCulture);

        /// <summary>Looks up "multiple files".</summary>
        public static string DocTypeMultiple => ResourceManager.GetString("DocTypeMultiple", resourceCulture);

        /// <summary>Looks up "videos".</summary>
        public static string DocTypeVideo => ResourceManager.GetString("DocTypeVideo", resourceCulture);

        /// <summary>Looks up "Bevel".</summary>
        public static string EdgeTypeBevelText => ResourceManager.GetString("EdgeTypeBevelText", resourceCulture);

        /// <summary>Looks up "Fade".</summary>
        public static string EdgeTypeFadeText => ResourceManager.GetString("EdgeTypeFadeText", resourceCulture);

        /// <summary>Looks up "Saw".</summary>
        public static string EdgeTypeSawText => ResourceManager.GetString("EdgeTypeSawText", resourceCulture);

        /// <summary>Looks up "Sharktooth".</summary>
        public static string EdgeTypeSharktoothText => ResourceManager.GetString("EdgeTypeSharktoothText", resourceCulture);

        /// <summary>Looks up "Torn".</summary>
        public static string EdgeTypeTornText => ResourceManager.GetString("EdgeTypeTornText", resourceCulture);

        /// <summary>Looks up "Wave".</summary>
        public static string EdgeTypeWaveText => ResourceManager.GetString("EdgeTypeWaveText", resourceCulture);

        /// <summary>Looks up "Edit translated language".</summary>
        public static string EditTranslatedLanguageDlgTitle => ResourceManager.GetString("EditTranslatedLanguageDlgTitle", resourceCulture);

        /// <summary>Looks up "Snagit Editor".</summary>
        public static string EditorProductName => ResourceManager.GetString("EditorProductName", resourceCulture);

        /// <summary>Looks up "Snagit".</summary>
        public static string ErrorDialogTitle => ResourceManager.GetString("ErrorDialogTitle", resourceCulture);

        /// <summary>Looks up "This share destination was made for a newer version of Snagit. Update Snagit to use it.".</summary>
        public static string ErrorIncompatiblePluginPluginIsNewer => ResourceManager.GetString("ErrorIncompatiblePluginPluginIsNewer", resourceCulture);

        /// <summary>Looks up "This share destination was made for an older version of Snagit and cannot be used.".</summary>
        public static string ErrorIncompatiblePluginSnagitIsNewer => ResourceManager.GetString("ErrorIncompatiblePluginSnagitIsNewer", resourceCulture);

        /// <summary>Looks up "Some stamps could not be added to the category.".</summary>
        public static string ErrorInstallingSnagitStamps => ResourceManager.GetString("ErrorInstallingSnagitStamps", resourceCulture);

        /// <summary>Looks up "This file is not a valid share destination package.".</summary>
        public static string ErrorInvalidPlugin => ResourceManager.GetString("ErrorInvalidPlugin", resourceCulture);

        /// <summary>Looks up "The translation file is not valid.".</summary>
        public static string ErrorInvalidTranslationData => ResourceManager.GetString("ErrorInvalidTranslationData", resourceCulture);

        /// <summary>Looks up "This share destination was made for a newer version of Snagit. Update Snagit to install it.".</summary>
        public static string ErrorNewPlugin => ResourceManager.GetString("ErrorNewPlugin", resourceCulture);

        /// <summary>Looks up "You do not have permission to install share destinations. Ask your administrator.".</summary>
        public static string ErrorNoPermissionToInstallPlugin => ResourceManager.GetString("ErrorNoPermissionToInstallPlugin", resourceCulture);

        /// <summary>Looks up "This share destination was made for an older version of Snagit and cannot be installed.".</summary>
        public static string ErrorOldPlugin => ResourceManager.GetString("ErrorOldPlugin", resourceCulture);

        /// <summary>Looks up "Panoramic capture is turned off.".</summary>
        public static string ErrorPanoramicDisabled => ResourceManager.GetString("ErrorPanoramicDisabled", resourceCulture);

        /// <summary>Looks up "The share destination "{0}" is not signed. Install it anyway?".</summary>
        public static string ErrorPluginNotSigned => ResourceManager.GetString("ErrorPluginNotSigned", resourceCulture);

        /// <summary>Looks up "{0}".</summary>
        public static string ErrorPluginOutputError => ResourceManager.GetString("ErrorPluginOutputError", resourceCulture);

        /// <summary>Looks up "The share destination could not be updated. Try again later.".</summary>
        public static string ErrorPluginUpdateError => ResourceManager.GetString("ErrorPluginUpdateError", resourceCulture);

        /// <summary>Looks up "The translation file names no target language.".</summary>
        public static string ErrorTargetLanguagesMissing => ResourceManager.GetString("ErrorTargetLanguagesMissing", resourceCulture);

        /// <summary>Looks up "The asset "{0}" could not be downloaded.".</summary>
        public static string ErrorUnableToDownloadAsset => ResourceManager.GetString("ErrorUnableToDownloadAsset", resourceCulture);

        /// <summary>Looks up "The download could not be started.".</summary>
        public static string ErrorUnableToStartDownload => ResourceManager.GetString("ErrorUnableToStartDownload", resourceCulture);

        /// <summary>Looks up "This XLIFF version is not supported.".</summary>
        public static string ErrorUnsupportedXliffVersion => ResourceManager.GetString("ErrorUnsupportedXliffVersion", resourceCulture);

        /// <summary>Looks up "Video capture is turned off.".</summary>
        public static string ErrorVideoDisabled => ResourceManager.GetString("ErrorVideoDisabled", resourceCulture);

        /// <summary>Looks up "Video needs the Windows Media Feature Pack, which is not installed.".</summary>
        public static string ErrorVideoMediaPackNotInstalled => ResourceManager.GetString("ErrorVideoMediaPackNotInstalled", resourceCulture);

        /// <summary>Looks up "All Fonts".</summary>
        public static string FontComboAllFonts => ResourceManager.GetString("FontComboAllFonts", resourceCulture);

        /// <summary>Looks up "Recent Fonts".</summary>
        public static string FontComboRecentFonts => ResourceManager.GetString("FontComboRecentFonts", resourceCulture);

        /// <summary>Looks up "GIF image (*.gif)".</summary>
        public static string GifFileType => ResourceManager.GetString("GifFileType", resourceCulture);

        /// <summary>Looks up "Horizontal".</summary>
        public static string HorizontalText => ResourceManager.GetString("HorizontalText", resourceCulture);

        /// <summary>Looks up "Image and video".</summary>
        public static string ImageAndVideo => ResourceManager.GetString("ImageAndVideo", resourceCulture);

        /// <summary>Looks up "A theme named "{0}" already exists. {1}".</summary>
        public static string ImportNameExistsMessage => ResourceManager.GetString("ImportNameExistsMessage", resourceCulture);

        /// <summary>Looks up "The imported theme will be saved as a copy.".</summary>
        public static string ImportNameExistsMessageCopyOnly => ResourceManager.GetString("ImportNameExistsMessageCopyOnly", resourceCulture);

        /// <summary>Looks up "Do you want to overwrite it or save the imported theme as a copy?".</summary>
        public static string ImportNameExistsMessageCopyOverwrite => ResourceManager.GetString("ImportNameExistsMessageCopyOverwrite", resourceCulture);

        /// <summary>Looks up "Theme Already Exists".</summary>
        public static string ImportNameExistsTitle => ResourceManager.GetString("ImportNameExistsTitle", resourceCulture);

        /// <summary>Looks up "Snagit templates".</summary>
        public static string ImportTemplatesFilterLabel => ResourceManager.GetString("ImportTemplatesFilterLabel", resourceCulture);

        /// <summary>Looks up "JPEG image (*.jpg)".</summary>
        public static string JpegFileType => ResourceManager.GetString("JpegFileType", resourceCulture);

        /// <summary>Looks up "Diamond anchor".</summary>
        public static string LineCapDiamondAnchor => ResourceManager.GetString("LineCapDiamondAnchor", resourceCulture);

        /// <summary>Looks up "Flat".</summary>
        public static string LineCapFlat => ResourceManager.GetString("LineCapFlat", resourceCulture);

        /// <summary>Looks up "Round".</summary>
        public static string LineCapRound => ResourceManager.GetString("LineCapRound", resourceCulture);

        /// <summary>Looks up "Round anchor".</summary>
        public static string LineCapRoundAnchor => ResourceManager.GetString("LineCapRoundAnchor", resourceCulture);

        /// <summary>Looks up "Square anchor".</summary>
        public static string LineCapSquareAnchor => ResourceManager.GetString("LineCapSquareAnchor", resourceCulture);

        /// <summary>Looks up "T arrow".</summary>
        public static string LineCapTArrow => ResourceManager.GetString("LineCapTArrow", resourceCulture);

        /// <summary>Looks up "Dash".</summary>
        public static string LineDash => ResourceManager.GetString("LineDash", resourceCulture);

        /// <summary>Looks up "Dash dot".</summary>
        public static string LineDashDot => ResourceManager.GetString("LineDashDot", resourceCulture);

        /// <summary>Looks up "Dash dot dot".</summary>
        public static string LineDashDotDot => ResourceManager.GetString("LineDashDotDot", resourceCulture);

        /// <summary>Looks up "Dot".</summary>
        public static string LineDot => ResourceManager.GetString("LineDot", resourceCulture);

        /// <summary>Looks up "Solid".</summary>
        public static string LineSolid => ResourceManager.GetString("LineSolid", resourceCulture);

        /// <summary>Looks up "Border".</summary>
        public static string MenuBorderText => ResourceManager.GetString("MenuBorderText", resourceCulture);

        /// <summary>Looks up "Capture info".</summary>
        public static string MenuCaptureInfoText => ResourceManager.GetString("MenuCaptureInfoText", resourceCulture);

        /// <summary>Looks up "Color adjustment".</summary>
        public static string MenuColorAdjustmentText => ResourceManager.GetString("MenuColorAdjustmentText", resourceCulture);

        /// <summary>Looks up "Color replacement".</summary>
        public static string MenuColorReplacementText => ResourceManager.GetString("MenuColorReplacementText", resourceCulture);

        /// <summary>Looks up "Edges".</summary>
        public static string MenuEdgesText => ResourceManager.GetString("MenuEdgesText", resourceCulture);

        /// <summary>Looks up "Filters".</summary>
        public static string MenuFiltersText => ResourceManager.GetString("MenuFiltersText", resourceCulture);

        /// <summary>Looks up "Page curl".</summary>
        public static string MenuPageCurlText => ResourceManager.GetString("MenuPageCurlText", resourceCulture);

        /// <summary>Looks up "Perspective".</summary>
        public static string MenuPerspectiveText => ResourceManager.GetString("MenuPerspectiveText", resourceCulture);

        /// <summary>Looks up "Pin item".</summary>
        public static string MenuPinItemText => ResourceManager.GetString("MenuPinItemText", resourceCulture);

        /// <summary>Looks up "Pin items".</summary>
        public static string MenuPinItemsText => ResourceManager.GetString("MenuPinItemsText", resourceCulture);

        /// <summary>Looks up "Shadow".</summary>
        public static string MenuShadowText => ResourceManager.GetString("MenuShadowText", resourceCulture);

        /// <summary>Looks up "Spotlight and magnify".</summary>
        public static string MenuSpotlightMagnifyText => ResourceManager.GetString("MenuSpotlightMagnifyText", resourceCulture);

        /// <summary>Looks up "Unpin item".</summary>
        public static string MenuUnpinItemText => ResourceManager.GetString("MenuUnpinItemText", resourceCulture);

        /// <summary>Looks up "Unpin items".</summary>
        public static string MenuUnpinItemsText => ResourceManager.GetString("MenuUnpinItemsText", resourceCulture);

        /// <summary>Looks up "Watermark".</summary>
        public static string MenuWatermarkText => ResourceManager.GetString("MenuWatermarkText", resourceCulture);

        /// <summary>Looks up "New program".</summary>
        public static string NewProgramOutput => ResourceManager.GetString("NewProgramOutput", resourceCulture);

        /// <summary>Looks up "Off".</summary>
        public static string Off => ResourceManager.GetString("Off", resourceCulture);

        /// <summary>Looks up "OK".</summary>
        public static string Ok => ResourceManager.GetString("Ok", resourceCulture);

        /// <summary>Looks up "On".</summary>
        public static string On => ResourceManager.GetString("On", resourceCulture);

        /// <summary>Looks up "Buy Snagit".</summary>
        public static string OnboardingBuy => ResourceManager.GetString("OnboardingBuy", resourceCulture);

        /// <summary>Looks up "Keep using every feature after your trial ends.".</summary>
        public static string OnboardingBuyDescription => ResourceManager.GetString("OnboardingBuyDescription", resourceCulture);

        /// <summary>Looks up "Capture".</summary>
        public static string OnboardingCapture => ResourceManager.GetString("OnboardingCapture", resourceCulture);

        /// <summary>Looks up "Cloud library".</summary>
        public static string OnboardingCloudLibrary => ResourceManager.GetString("OnboardingCloudLibrary", resourceCulture);

        /// <summary>Looks up "Create a preset".</summary>
        public static string OnboardingCreatePreset => ResourceManager.GetString("OnboardingCreatePreset", resourceCulture);

        /// <summary>Looks up "Customize".</summary>
        public static string OnboardingCustomize => ResourceManager.GetString("OnboardingCustomize", resourceCulture);

        /// <summary>Looks up "Make a GIF".</summary>
        public static string OnboardingGif => ResourceManager.GetString("OnboardingGif", resourceCulture);

        /// <summary>Looks up "Image capture".</summary>
        public static string OnboardingImageCapture => ResourceManager.GetString("OnboardingImageCapture", resourceCulture);

        /// <summary>Looks up "Install".</summary>
        public static string OnboardingInstall => ResourceManager.GetString("OnboardingInstall", resourceCulture);

        /// <summary>Looks up "Mark up".</summary>
        public static string OnboardingMarkup => ResourceManager.GetString("OnboardingMarkup", resourceCulture);

        /// <summary>Looks up "Panoramic capture".</summary>
        public static string OnboardingPanoramic => ResourceManager.GetString("OnboardingPanoramic", resourceCulture);

        /// <summary>Looks up "Picture in picture".</summary>
        public static string OnboardingPictureInPicture => ResourceManager.GetString("OnboardingPictureInPicture", resourceCulture);

        /// <summary>Looks up "Record".</summary>
        public static string OnboardingRecord => ResourceManager.GetString("OnboardingRecord", resourceCulture);

        /// <summary>Looks up "Screen draw".</summary>
        public static string OnboardingScreenDraw => ResourceManager.GetString("OnboardingScreenDraw", resourceCulture);

        /// <summary>Looks up "Scrolling capture".</summary>
        public static string OnboardingScrolling => ResourceManager.GetString("OnboardingScrolling", resourceCulture);

        /// <summary>Looks up "Share".</summary>
        public static string OnboardingShare => ResourceManager.GetString("OnboardingShare", resourceCulture);

        /// <summary>Looks up "Share a link".</summary>
        public static string OnboardingShareLink => ResourceManager.GetString("OnboardingShareLink", resourceCulture);

        /// <summary>Looks up "Snagit files".</summary>
        public static string OnboardingSnagx => ResourceManager.GetString("OnboardingSnagx", resourceCulture);

        /// <summary>Looks up "Theme".</summary>
        public static string OnboardingTheme => ResourceManager.GetString("OnboardingTheme", resourceCulture);

        /// <summary>Looks up "Are you sure you want to uninstall {0}?".</summary>
        public static string OptionsOutputsUninstallPrompt => ResourceManager.GetString("OptionsOutputsUninstallPrompt", resourceCulture);

        /// <summary>Looks up "Share destination installed".</summary>
        public static string OutputInstalledWindowTitle => ResourceManager.GetString("OutputInstalledWindowTitle", resourceCulture);

        /// <summary>Looks up "None".</summary>
        public static string OutputNoneTitle => ResourceManager.GetString("OutputNoneTitle", resourceCulture);

        /// <summary>Looks up "Sharing to {0}...".</summary>
        public static string OutputProgressBarBody => ResourceManager.GetString("OutputProgressBarBody", resourceCulture);

        /// <summary>Looks up "{0}".</summary>
        public static string OutputProgressBarTitle => ResourceManager.GetString("OutputProgressBarTitle", resourceCulture);

        /// <summary>Looks up "Restart later".</summary>
        public static string OutputUpdateRestartLater => ResourceManager.GetString("OutputUpdateRestartLater", resourceCulture);

        /// <summary>Looks up "The share destination was updated. Restart Snagit to use the new version.".</summary>
        public static string OutputUpdateWindowDescription => ResourceManager.GetString("OutputUpdateWindowDescription", resourceCulture);

        /// <summary>Looks up "Share destination updated".</summary>
        public static string OutputUpdateWindowTitle => ResourceManager.GetString("OutputUpdateWindowTitle", resourceCulture);

        /// <summary>Looks up "PDF document (*.pdf)".</summary>
        public static string PdfFileType => ResourceManager.GetString("PdfFileType", resourceCulture);

        /// <summary>Looks up "Horizontal".</summary>
        public static string PenShapeHorizontal => ResourceManager.GetString("PenShapeHorizontal", resourceCulture);

        /// <summary>Looks up "Left slash".</summary>
        public static string PenShapeLeftSlash => ResourceManager.GetString("PenShapeLeftSlash", resourceCulture);

        /// <summary>Looks up "Right slash".</summary>
        public static string PenShapeRightSlash => ResourceManager.GetString("PenShapeRightSlash", resourceCulture);

        /// <summary>Looks up "Round".</summary>
        public static string PenShapeRound => ResourceManager.GetString("PenShapeRound", resourceCulture);

        /// <summary>Looks up "Square".</summary>
        public static string PenShapeSquare => ResourceManager.GetString("PenShapeSquare", resourceCulture);

        /// <summary>Looks up "Vertical".</summary>
        public static string PenShapeVertical => ResourceManager.GetString("PenShapeVertical", resourceCulture);

        /// <summary>Looks up "PNG image (*.png)".</summary>
        public static string PngFileType => ResourceManager.GetString("PngFileType", resourceCulture);

        /// <summary>Looks up "Image ready".</summary>
        public static string ProgramOutputImageReady => ResourceManager.GetString("ProgramOutputImageReady", resourceCulture);

        /// <summary>Looks up "Jasc Paint Shop Pro".</summary>
        public static string ProgramOutputJascPaintShopPro => ResourceManager.GetString("ProgramOutputJascPaintShopPro", resourceCulture);

        /// <summary>Looks up "Paint".</summary>
        public static string ProgramOutputPaint => ResourceManager.GetString("ProgramOutputPaint", resourceCulture);

        /// <summary>Looks up "Paint Shop Pro".</summary>
        public static string ProgramOutputPaintShopPro => ResourceManager.GetString("ProgramOutputPaintShopPro", resourceCulture);

        /// <summary>Looks up "Photoshop".</summary>
        public static string ProgramOutputPhotoshop => ResourceManager.GetString("ProgramOutputPhotoshop", resourceCulture);

        /// <summary>Looks up "Windows Media Player".</summary>
        public static string ProgramOutputWinMediaPlayer => ResourceManager.GetString("ProgramOutputWinMediaPlayer", resourceCulture);

        /// <summary>Looks up "Border: {0} px, color ({1}, {2}, {3}){4}".</summary>
        public static string QuickEffectToolTipBorder => ResourceManager.GetString("QuickEffectToolTipBorder", resourceCulture);

        /// <summary>Looks up "Edge: {0}, size {1}{2}".</summary>
        public static string QuickEffectToolTipEdge => ResourceManager.GetString("QuickEffectToolTipEdge", resourceCulture);

        /// <summary>Looks up "Page curl: {0}, size {1}{2}".</summary>
        public static string QuickEffectToolTipPageCurl => ResourceManager.GetString("QuickEffectToolTipPageCurl", resourceCulture);

        /// <summary>Looks up "Perspective: {0}, {1}{2}".</summary>
        public static string QuickEffectToolTipPerspective => ResourceManager.GetString("QuickEffectToolTipPerspective", resourceCulture);

        /// <summary>Looks up "Shadow: {0}, size {1}{2}".</summary>
        public static string QuickEffectToolTipShadow => ResourceManager.GetString("QuickEffectToolTipShadow", resourceCulture);

        /// <summary>Looks up "Shear: {0}, {1}{2}".</summary>
        public static string QuickEffectToolTipShear => ResourceManager.GetString("QuickEffectToolTipShear", resourceCulture);

        /// <summary>Looks up "Remove from library".</summary>
        public static string RemoveFromLibraryDialogTitle => ResourceManager.GetString("RemoveFromLibraryDialogTitle", resourceCulture);

        /// <summary>Looks up "Are you sure you want to remove these {0} files from the library?".</summary>
        public static string RemoveFromLibraryMultipleMessage => ResourceManager.GetString("RemoveFromLibraryMultipleMessage", resourceCulture);

        /// <summary>Looks up "Are you sure you want to remove this file from the library?".</summary>
        public static string RemoveFromLibrarySingleMessage => ResourceManager.GetString("RemoveFromLibrarySingleMessage", resourceCulture);

        /// <summary>Looks up "Reset the quick effects to their defaults? Your own quick effects will be removed.".</summary>
        public static string ResetToDefaultQuickEffectsBody => ResourceManager.GetString("ResetToDefaultQuickEffectsBody", resourceCulture);

        /// <summary>Looks up "Reset quick effects".</summary>
        public static string ResetToDefaultQuickEffectsTitle => ResourceManager.GetString("ResetToDefaultQuickEffectsTitle", resourceCulture);

        /// <summary>Looks up "Restart now".</summary>
        public static string RestartNow => ResourceManager.GetString("RestartNow", resourceCulture);

        /// <summary>Looks up "arrows".</summary>
        public static string SelectAllArrow => ResourceManager.GetString("SelectAllArrow", resourceCulture);

        /// <summary>Looks up "blurs".</summary>
        public static string SelectAllBlur => ResourceManager.GetString("SelectAllBlur", resourceCulture);

        /// <summary>Looks up "Select all {0}".</summary>
        public static string SelectAllButtonText => ResourceManager.GetString("SelectAllButtonText", resourceCulture);

        /// <summary>Looks up "callouts".</summary>
        public static string SelectAllCallout => ResourceManager.GetString("SelectAllCallout", resourceCulture);

        /// <summary>Looks up "cursors".</summary>
        public static string SelectAllCursor => ResourceManager.GetString("SelectAllCursor", resourceCulture);

        /// <summary>Looks up "highlights".</summary>
        public static string SelectAllHighlighter => ResourceManager.GetString("SelectAllHighlighter", resourceCulture);

        /// <summary>Looks up "lines".</summary>
        public static string SelectAllLine => ResourceManager.GetString("SelectAllLine", resourceCulture);

        /// <summary>Looks up "magnifiers".</summary>
        public static string SelectAllMagnify => ResourceManager.GetString("SelectAllMagnify", resourceCulture);

        /// <summary>Looks up "Nothing found".</summary>
        public static string SelectAllNothingFound => ResourceManager.GetString("SelectAllNothingFound", resourceCulture);

        /// <summary>Looks up "pen strokes".</summary>
        public static string SelectAllPen => ResourceManager.GetString("SelectAllPen", resourceCulture);

        /// <summary>Looks up "1 item selected".</summary>
        public static string SelectAllResult => ResourceManager.GetString("SelectAllResult", resourceCulture);

        /// <summary>Looks up "{0} items selected".</summary>
        public static string SelectAllResults => ResourceManager.GetString("SelectAllResults", resourceCulture);

        /// <summary>Looks up "shapes".</summary>
        public static string SelectAllShape => ResourceManager.GetString("SelectAllShape", resourceCulture);

        /// <summary>Looks up "simplify objects".</summary>
        public static string SelectAllSimplify => ResourceManager.GetString("SelectAllSimplify", resourceCulture);

        /// <summary>Looks up "stamps".</summary>
        public static string SelectAllStamps => ResourceManager.GetString("SelectAllStamps", resourceCulture);

        /// <summary>Looks up "steps".</summary>
        public static string SelectAllSteps => ResourceManager.GetString("SelectAllSteps", resourceCulture);

        /// <summary>Looks up "text".</summary>
        public static string SelectAllText => ResourceManager.GetString("SelectAllText", resourceCulture);

        /// <summary>Looks up "Ellipse".</summary>
        public static string SelectionEllipse => ResourceManager.GetString("SelectionEllipse", resourceCulture);

        /// <summary>Looks up "Freehand".</summary>
        public static string SelectionFreehand => ResourceManager.GetString("SelectionFreehand", resourceCulture);

        /// <summary>Looks up "Lasso".</summary>
        public static string SelectionLassoText => ResourceManager.GetString("SelectionLassoText", resourceCulture);

        /// <summary>Looks up "Polygon".</summary>
        public static string SelectionPolygon => ResourceManager.GetString("SelectionPolygon", resourceCulture);

        /// <summary>Looks up "Rectangle".</summary>
        public static string SelectionRectangle => ResourceManager.GetString("SelectionRectangle", resourceCulture);

        /// <summary>Looks up "Magic wand".</summary>
        public static string SelectionWandText => ResourceManager.GetString("SelectionWandText", resourceCulture);

        /// <summary>Looks up "Ellipse".</summary>
        public static string ShapeEllipse => ResourceManager.GetString("ShapeEllipse", resourceCulture);

        /// <summary>Looks up "Polygon".</summary>
        public static string ShapePolygon => ResourceManager.GetString("ShapePolygon", resourceCulture);

        /// <summary>Looks up "Rectangle".</summary>
        public static string ShapeRectangle => ResourceManager.GetString("ShapeRectangle", resourceCulture);

        /// <summary>Looks up "Rounded rectangle".</summary>
        public static string ShapeRoundedRect => ResourceManager.GetString("ShapeRoundedRect", resourceCulture);

        /// <summary>Looks up "{0} at {1}".</summary>
        public static string ShareHistoryTimeText => ResourceManager.GetString("ShareHistoryTimeText", resourceCulture);

        /// <summary>Looks up "Select one file to share a link.".</summary>
        public static string ShareLinkMultipleFilesToolTip => ResourceManager.GetString("ShareLinkMultipleFilesToolTip", resourceCulture);

        /// <summary>Looks up "Open a file to share a link.".</summary>
        public static string ShareLinkNoFileToolTip => ResourceManager.GetString("ShareLinkNoFileToolTip", resourceCulture);

        /// <summary>Looks up "Another share is in progress.".</summary>
        public static string ShareLinkOtherShareInProgressToolTip => ResourceManager.GetString("ShareLinkOtherShareInProgressToolTip", resourceCulture);

        /// <summary>Looks up "Share preferences...".</summary>
        public static string ShareOutputPreferencesMenuText => ResourceManager.GetString("ShareOutputPreferencesMenuText", resourceCulture);

        /// <summary>Looks up "Share history...".</summary>
        public static string ShareShareHistoryText => ResourceManager.GetString("ShareShareHistoryText", resourceCulture);

        /// <summary>Looks up "Share properties...".</summary>
        public static string ShareSharePropertiesMenuText => ResourceManager.GetString("ShareSharePropertiesMenuText", resourceCulture);

        /// <summary>Looks up "Custom palette".</summary>
        public static string SimplifyCustomColorPaletteText => ResourceManager.GetString("SimplifyCustomColorPaletteText", resourceCulture);

        /// <summary>Looks up "Dark grayscale".</summary>
        public static string SimplifyDarkGrayscalePaletteText => ResourceManager.GetString("SimplifyDarkGrayscalePaletteText", resourceCulture);

        /// <summary>Looks up "Image colors".</summary>
        public static string SimplifyImageColorPaletteText => ResourceManager.GetString("SimplifyImageColorPaletteText", resourceCulture);

        /// <summary>Looks up "Light grayscale".</summary>
        public static string SimplifyLightGrayscalePaletteText => ResourceManager.GetString("SimplifyLightGrayscalePaletteText", resourceCulture);

        /// <summary>Looks up "Nothing to edit yet.".</summary>
        public static string SimplifyUIEmptyCanvasBoldMsg => ResourceManager.GetString("SimplifyUIEmptyCanvasBoldMsg", resourceCulture);

        /// <summary>Looks up "Take a capture or open an image to start.".</summary>
        public static string SimplifyUIEmptyCanvasMsg => ResourceManager.GetString("SimplifyUIEmptyCanvasMsg", resourceCulture);

        /// <summary>Looks up "Snagit stamps (*.snagitstamps)".</summary>
        public static string SnagStampFileType => ResourceManager.GetString("SnagStampFileType", resourceCulture);

        /// <summary>Looks up "Choose the language to translate to".</summary>
        public static string SpecifyTargetLanguage => ResourceManager.GetString("SpecifyTargetLanguage", resourceCulture);

        /// <summary>Looks up "Delete the category "{0}" and all of its stamps?".</summary>
        public static string StampDeleteCategoryBodyText => ResourceManager.GetString("StampDeleteCategoryBodyText", resourceCulture);

        /// <summary>Looks up "Delete Category".</summary>
        public static string StampDeleteCategoryTitleText => ResourceManager.GetString("StampDeleteCategoryTitleText", resourceCulture);

        /// <summary>Looks up "A category named "{0}" already exists.".</summary>
        public static string StampDuplicateCategoryText => ResourceManager.GetString("StampDuplicateCategoryText", resourceCulture);

        /// <summary>Looks up "The category folder could not be created.".</summary>
        public static string StampFolderCreateFailure => ResourceManager.GetString("StampFolderCreateFailure", resourceCulture);

        /// <summary>Looks up "The category folder could not be renamed.".</summary>
        public static string StampFolderRenameFailure => ResourceManager.GetString("StampFolderRenameFailure", resourceCulture);

        /// <summary>Looks up "Delete the selected stamps?".</summary>
        public static string StampsDeleteStampsBodyText => ResourceManager.GetString("StampsDeleteStampsBodyText", resourceCulture);

        /// <summary>Looks up "Delete Stamps".</summary>
        public static string StampsDeleteStampsTitleText => ResourceManager.GetString("StampsDeleteStampsTitleText", resourceCulture);

        /// <summary>Looks up "Circle".</summary>
        public static string StepCircle => ResourceManager.GetString("StepCircle", resourceCulture);

        /// <summary>Looks up "Pointed circle".</summary>
        public static string StepPointedCircle => ResourceManager.GetString("StepPointedCircle", resourceCulture);

        /// <summary>Looks up "Pointed square".</summary>
        public static string StepPointedSquare => ResourceManager.GetString("StepPointedSquare", resourceCulture);

        /// <summary>Looks up "Square".</summary>
        public static string StepSquare => ResourceManager.GetString("StepSquare", resourceCulture);

        /// <summary>Looks up "Stock".</summary>
        public static string StockStampFolderName => ResourceManager.GetString("StockStampFolderName", resourceCulture);

        /// <summary>Looks up "Tags for {0}".</summary>
        public static string TagControlHeader => ResourceManager.GetString("TagControlHeader", resourceCulture);

        /// <summary>Looks up "Tags for {0} files".</summary>
        public static string TagControlHeaderMultipleFiles => ResourceManager.GetString("TagControlHeaderMultipleFiles", resourceCulture);

        /// <summary>Looks up "Add your own images later.".</summary>
        public static string TemplateAddMenuFooter => ResourceManager.GetString("TemplateAddMenuFooter", resourceCulture);

        /// <summary>Looks up "Add a section".</summary>
        public static string TemplateAddMenuHeader => ResourceManager.GetString("TemplateAddMenuHeader", resourceCulture);

        /// <summary>Looks up "Image".</summary>
        public static string TemplateAddMenuImageBody => ResourceManager.GetString("TemplateAddMenuImageBody", resourceCulture);

        /// <summary>Looks up "Text".</summary>
        public static string TemplateAddMenuTextBody => ResourceManager.GetString("TemplateAddMenuTextBody", resourceCulture);

        /// <summary>Looks up "{0} (system)".</summary>
        public static string TemplateSettingsSystem => ResourceManager.GetString("TemplateSettingsSystem", resourceCulture);

        /// <summary>Looks up "Bold".</summary>
        public static string TextBold => ResourceManager.GetString("TextBold", resourceCulture);

        /// <summary>Looks up "Italic".</summary>
        public static string TextItalic => ResourceManager.GetString("TextItalic", resourceCulture);

        /// <summary>Looks up "Underline".</summary>
        public static string TextUnderline => ResourceManager.GetString("TextUnderline", resourceCulture);

        /// <summary>Looks up "Dark".</summary>
        public static string ThemeDark => ResourceManager.GetString("ThemeDark", resourceCulture);

        /// <summary>Looks up "Light".</summary>
        public static string ThemeLight => ResourceManager.GetString("ThemeLight", resourceCulture);

        /// <summary>Looks up "Use system setting".</summary>
        public static string ThemeSystem => ResourceManager.GetString("ThemeSystem", resourceCulture);

        /// <summary>Looks up "TIFF image (*.tif)".</summary>
        public static string TifFileType => ResourceManager.GetString("TifFileType", resourceCulture);

        /// <summary>Looks up "Arrow".</summary>
        public static string ToolArrow => ResourceManager.GetString("ToolArrow", resourceCulture);

        /// <summary>Looks up "Draw arrows to point things out.".</summary>
        public static string ToolArrowDescription => ResourceManager.GetString("ToolArrowDescription", resourceCulture);

        /// <summary>Looks up "Blur".</summary>
        public static string ToolBlur => ResourceManager.GetString("ToolBlur", resourceCulture);

        /// <summary>Looks up "Blur or pixelate parts of the image.".</summary>
        public static string ToolBlurDescription => ResourceManager.GetString("ToolBlurDescription", resourceCulture);

        /// <summary>Looks up "Callout".</summary>
        public static string ToolCallout => ResourceManager.GetString("ToolCallout", resourceCulture);

        /// <summary>Looks up "Add text in a shape with a tail.".</summary>
        public static string ToolCalloutDescription => ResourceManager.GetString("ToolCalloutDescription", resourceCulture);

        /// <summary>Looks up "Crop".</summary>
        public static string ToolCrop => ResourceManager.GetString("ToolCrop", resourceCulture);

        /// <summary>Looks up "Cut the image down to the part you need.".</summary>
        public static string ToolCropDescription => ResourceManager.GetString("ToolCropDescription", resourceCulture);

        /// <summary>Looks up "Cursor".</summary>
        public static string ToolCursor => ResourceManager.GetString("ToolCursor", resourceCulture);

        /// <summary>Looks up "Move, resize or change the cursor in the capture.".</summary>
        public static string ToolCursorDescription => ResourceManager.GetString("ToolCursorDescription", resourceCulture);

        /// <summary>Looks up "Cut out".</summary>
        public static string ToolCutout => ResourceManager.GetString("ToolCutout", resourceCulture);

        /// <summary>Looks up "Remove a strip of the image and close the gap.".</summary>
        public static string ToolCutoutDescription => ResourceManager.GetString("ToolCutoutDescription", resourceCulture);

        /// <summary>Looks up "Erase".</summary>
        public static string ToolErase => ResourceManager.GetString("ToolErase", resourceCulture);

        /// <summary>Looks up "Erase parts of the image.".</summary>
        public static string ToolEraseDescription => ResourceManager.GetString("ToolEraseDescription", resourceCulture);

        /// <summary>Looks up "Favorites".</summary>
        public static string ToolFavorites => ResourceManager.GetString("ToolFavorites", resourceCulture);

        /// <summary>Looks up "Your saved tool styles.".</summary>
        public static string ToolFavoritesDescription => ResourceManager.GetString("ToolFavoritesDescription", resourceCulture);

        /// <summary>Looks up "Fill".</summary>
        public static string ToolFill => ResourceManager.GetString("ToolFill", resourceCulture);

        /// <summary>Looks up "Fill an area with a color.".</summary>
        public static string ToolFillDescription => ResourceManager.GetString("ToolFillDescription", resourceCulture);

        /// <summary>Looks up "Highlight".</summary>
        public static string ToolHighlight => ResourceManager.GetString("ToolHighlight", resourceCulture);

        /// <summary>Looks up "Highlight an area with a color.".</summary>
        public static string ToolHighlightDescription => ResourceManager.GetString("ToolHighlightDescription", resourceCulture);

        /// <summary>Looks up "(Ctrl+{0})".</summary>
        public static string ToolHotkeyTextFormat => ResourceManager.GetString("ToolHotkeyTextFormat", resourceCulture);

        /// <summary>Looks up "Line".</summary>
        public static string ToolLine => ResourceManager.GetString("ToolLine", resourceCulture);

        /// <summary>Looks up "Draw straight lines.".</summary>
        public static string ToolLineDescription => ResourceManager.GetString("ToolLineDescription", resourceCulture);

        /// <summary>Looks up "Magic wand".</summary>
        public static string ToolMagicWand => ResourceManager.GetString("ToolMagicWand", resourceCulture);

        /// <summary>Looks up "Select an area of similar color.".</summary>
        public static string ToolMagicWandDescription => ResourceManager.GetString("ToolMagicWandDescription", resourceCulture);

        /// <summary>Looks up "Magnify".</summary>
        public static string ToolMagnify => ResourceManager.GetString("ToolMagnify", resourceCulture);

        /// <summary>Looks up "Enlarge a part of the image.".</summary>
        public static string ToolMagnifyDescription => ResourceManager.GetString("ToolMagnifyDescription", resourceCulture);

        /// <summary>Looks up "Move".</summary>
        public static string ToolMove => ResourceManager.GetString("ToolMove", resourceCulture);

        /// <summary>Looks up "Select and move objects.".</summary>
        public static string ToolMoveDescription => ResourceManager.GetString("ToolMoveDescription", resourceCulture);

        /// <summary>Looks up "None".</summary>
        public static string ToolNone => ResourceManager.GetString("ToolNone", resourceCulture);

        /// <summary>Looks up "No tool selected.".</summary>
        public static string ToolNoneDescription => ResourceManager.GetString("ToolNoneDescription", resourceCulture);

        /// <summary>Looks up "Pen".</summary>
        public static string ToolPen => ResourceManager.GetString("ToolPen", resourceCulture);

        /// <summary>Looks up "Draw freehand.".</summary>
        public static string ToolPenDescription => ResourceManager.GetString("ToolPenDescription", resourceCulture);

        /// <summary>Looks up "Selection".</summary>
        public static string ToolSelection => ResourceManager.GetString("ToolSelection", resourceCulture);

        /// <summary>Looks up "Select an area of the image.".</summary>
        public static string ToolSelectionDescription => ResourceManager.GetString("ToolSelectionDescription", resourceCulture);

        /// <summary>Looks up "Shape".</summary>
        public static string ToolShape => ResourceManager.GetString("ToolShape", resourceCulture);

        /// <summary>Looks up "Draw rectangles, ellipses and other shapes.".</summary>
        public static string ToolShapeDescription => ResourceManager.GetString("ToolShapeDescription", resourceCulture);

        /// <summary>Looks up "Simplify".</summary>
        public static string ToolSimplifiedUI => ResourceManager.GetString("ToolSimplifiedUI", resourceCulture);

        /// <summary>Looks up "Replace text and details with simple shapes.".</summary>
        public static string ToolSimplifiedUIDescription => ResourceManager.GetString("ToolSimplifiedUIDescription", resourceCulture);

        /// <summary>Looks up "Stamp".</summary>
        public static string ToolStamp => ResourceManager.GetString("ToolStamp", resourceCulture);

        /// <summary>Looks up "Add stamps and icons.".</summary>
        public static string ToolStampDescription => ResourceManager.GetString("ToolStampDescription", resourceCulture);

        /// <summary>Looks up "Step".</summary>
        public static string ToolStep => ResourceManager.GetString("ToolStep", resourceCulture);

        /// <summary>Looks up "Number the steps of a process.".</summary>
        public static string ToolStepDescription => ResourceManager.GetString("ToolStepDescription", resourceCulture);

        /// <summary>Looks up "Text".</summary>
        public static string ToolText => ResourceManager.GetString("ToolText", resourceCulture);

        /// <summary>Looks up "Add text.".</summary>
        public static string ToolTextDescription => ResourceManager.GetString("ToolTextDescription", resourceCulture);

        /// <summary>Looks up "Basic".</summary>
        public static string ToolThemeBasicMenuOptionLabel => ResourceManager.GetString("ToolThemeBasicMenuOptionLabel", resourceCulture);

        /// <summary>Looks up "Create New Theme...".</summary>
        public static string ToolThemeCreateMenuOptionLabel => ResourceManager.GetString("ToolThemeCreateMenuOptionLabel", resourceCulture);

        /// <summary>Looks up "New Theme".</summary>
        public static string ToolThemeCreateWindowDefaultName => ResourceManager.GetString("ToolThemeCreateWindowDefaultName", resourceCulture);

        /// <summary>Looks up "Download More Themes".</summary>
        public static string ToolThemeDownloadThemesLabel => ResourceManager.GetString("ToolThemeDownloadThemesLabel", resourceCulture);

        /// <summary>Looks up "Import Theme...".</summary>
        public static string ToolThemeImportMenuOptionLabel => ResourceManager.GetString("ToolThemeImportMenuOptionLabel", resourceCulture);

        /// <summary>Looks up "Starter".</summary>
        public static string ToolThemeStarterMenuOptionLabel => ResourceManager.GetString("ToolThemeStarterMenuOptionLabel", resourceCulture);

        /// <summary>Looks up "Urban".</summary>
        public static string ToolThemeUrbanMenuOptionLabel => ResourceManager.GetString("ToolThemeUrbanMenuOptionLabel", resourceCulture);

        /// <summary>Looks up "Category: {0}".</summary>
        public static string ToolTipCategory => ResourceManager.GetString("ToolTipCategory", resourceCulture);

        /// <summary>Looks up "Fill: RGB({0}, {1}, {2})".</summary>
        public static string ToolTipColorFill => ResourceManager.GetString("ToolTipColorFill", resourceCulture);

        /// <summary>Looks up "Color: RGB({0}, {1}, {2})".</summary>
        public static string ToolTipColorFormat => ResourceManager.GetString("ToolTipColorFormat", resourceCulture);

        /// <summary>Looks up "Outline: RGB({0}, {1}, {2})".</summary>
        public static string ToolTipColorOutline => ResourceManager.GetString("ToolTipColorOutline", resourceCulture);

        /// <summary>Looks up "Text: RGB({0}, {1}, {2})".</summary>
        public static string ToolTipColorText => ResourceManager.GetString("ToolTipColorText", resourceCulture);

        /// <summary>Looks up "End: {0}".</summary>
        public static string ToolTipEndCap => ResourceManager.GetString("ToolTipEndCap", resourceCulture);

        /// <summary>Looks up "File: {0}".</summary>
        public static string ToolTipFile => ResourceManager.GetString("ToolTipFile", resourceCulture);

        /// <summary>Looks up "Intensity: {0}".</summary>
        public static string ToolTipIntensity => ResourceManager.GetString("ToolTipIntensity", resourceCulture);

        /// <summary>Looks up "Magnification: {0}".</summary>
        public static string ToolTipMagnificationFormat => ResourceManager.GetString("ToolTipMagnificationFormat", resourceCulture);

        /// <summary>Looks up "Offset:".</summary>
        public static string ToolTipOffsetLabel => ResourceManager.GetString("ToolTipOffsetLabel", resourceCulture);

        /// <summary>Looks up "Outline width: {0}".</summary>
        public static string ToolTipOutlineWidth => ResourceManager.GetString("ToolTipOutlineWidth", resourceCulture);

        /// <summary>Looks up "Padding: {0}".</summary>
        public static string ToolTipPadding => ResourceManager.GetString("ToolTipPadding", resourceCulture);

        /// <summary>Looks up "Shadow: {0}".</summary>
        public static string ToolTipShadowFormat => ResourceManager.GetString("ToolTipShadowFormat", resourceCulture);

        /// <summary>Looks up "Shape: {0}".</summary>
        public static string ToolTipShapeFormat => ResourceManager.GetString("ToolTipShapeFormat", resourceCulture);

        /// <summary>Looks up "Start: {0}".</summary>
        public static string ToolTipStartCap => ResourceManager.GetString("ToolTipStartCap", resourceCulture);

        /// <summary>Looks up "Style: {0}".</summary>
        public static string ToolTipStyleFormat => ResourceManager.GetString("ToolTipStyleFormat", resourceCulture);

        /// <summary>Looks up "Tails: {0}".</summary>
        public static string ToolTipTailCount => ResourceManager.GetString("ToolTipTailCount", resourceCulture);

        /// <summary>Looks up "Font: {0}, {1} pt".</summary>
        public static string ToolTipTextFont => ResourceManager.GetString("ToolTipTextFont", resourceCulture);

        /// <summary>Looks up "Text outline: {0}".</summary>
        public static string ToolTipTextOutlineFormat => ResourceManager.GetString("ToolTipTextOutlineFormat", resourceCulture);

        /// <summary>Looks up "Transparency: {0}".</summary>
        public static string ToolTipTransparency => ResourceManager.GetString("ToolTipTransparency", resourceCulture);

        /// <summary>Looks up "Type: {0}".</summary>
        public static string ToolTipType => ResourceManager.GetString("ToolTipType", resourceCulture);

        /// <summary>Looks up "Bezier".</summary>
        public static string ToolTipTypeBezier => ResourceManager.GetString("ToolTipTypeBezier", resourceCulture);

        /// <summary>Looks up "Width: {0}".</summary>
        public static string ToolTipWidthFormat => ResourceManager.GetString("ToolTipWidthFormat", resourceCulture);

        /// <summary>Looks up "Apply template".</summary>
        public static string TrayMenuApplyTemplate => ResourceManager.GetString("TrayMenuApplyTemplate", resourceCulture);

        /// <summary>Looks up "Combine in template".</summary>
        public static string TrayMenuCombineInTemplate => ResourceManager.GetString("TrayMenuCombineInTemplate", resourceCulture);

        /// <summary>Looks up "Date: {0}".</summary>
        public static string TrayToolTipDateLabel => ResourceManager.GetString("TrayToolTipDateLabel", resourceCulture);

        /// <summary>Looks up "Dimensions: {0} x {1}".</summary>
        public static string TrayToolTipDimensionsLabel => ResourceManager.GetString("TrayToolTipDimensionsLabel", resourceCulture);

        /// <summary>Looks up "Name: {0}".</summary>
        public static string TrayToolTipNameLabel => ResourceManager.GetString("TrayToolTipNameLabel", resourceCulture);

        /// <summary>Looks up "Size: {0}".</summary>
        public static string TrayToolTipSizeLabel => ResourceManager.GetString("TrayToolTipSizeLabel", resourceCulture);

        /// <summary>Looks up "Unknown".</summary>
        public static string UnknownLanguageCode => ResourceManager.GetString("UnknownLanguageCode", resourceCulture);

        /// <summary>Looks up "Vertical".</summary>
        public static string VerticalText => ResourceManager.GetString("VerticalText", resourceCulture);

        /// <summary>Looks up "Bitmap image (*.bmp)".</summary>
        public static string WinBitmapFileType => ResourceManager.GetString("WinBitmapFileType", resourceCulture);
    }
}
