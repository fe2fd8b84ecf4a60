using CodeGeneration;

namespace EditorDotNet.Options
{
    /// <summary>
    /// The editor's options as the host keeps them (the host sends them through IEditorOptionsInterop and reads
    /// them back through IEditorOptionsController). <see cref="Current"/> is the last set the host sent.
    /// </summary>
    [GenerateInteropDataObject(StringType.InteropString)]
    public class EditorOptions
    {
        public bool ShrinkToFitNewDocuments { get; set; }
        public ThumbnailSize TrayThumbnailSize { get; set; } = ThumbnailSize.MediumThumbnails;
        public InAppNotificationBannerPreference NotificationBannerPreference { get; set; } = InAppNotificationBannerPreference.ShowTipsAndPromotions;
        public DropZoneHintShownState DropZoneHintShownState { get; set; }
        public bool TrackOnboarding { get; set; } = true;
        public string ApplicationLanguage { get; set; }
        public string LibraryFolder { get; set; }

        public static EditorOptions Current { get; private set; } = new EditorOptions();

        public static void SetOptions(EditorOptions options)
        {
            Current = options ?? new EditorOptions();
        }

        public EditorOptions Clone() => (EditorOptions)MemberwiseClone();
    }
}
