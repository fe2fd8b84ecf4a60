namespace SnagitCommonDotNet.Trackerbird
{
	/// <summary>
	/// TrackerEvent defines a group of events that are tracked under a specific feature
	/// IMPORTANT: these events should not have their category changed.
	/// </summary>
	public enum TrackerEvent
	{
		/// <summary>
		/// Members after None are numbered by position: ThemeUsedDefaultStyle is 1 and
		/// ThemeUsedCustomStyle is 2. Inserting or removing a member renumbers every later one.
		/// </summary>
		None = 0,

        //THEME EDITOR EVENTS
		ThemeUsedDefaultStyle,
		ThemeUsedCustomStyle,
		ThemeSwitchedToolTheme,
		ThemeImportedToolTheme,
		ThemeExportedToolTheme,

        //VIDEO EVENTS
		WebcamToggles_0,
		WebcamToggles_1_2,
		WebcamToggles_3_N,

		VideoPauses_0,
		VideoPauses_1_2,
		VideoPauses_3_N,

        //CAPTURE EVENTS
		SwitchedCaptureTab,

        //EDITOR EVENTS
		OcrWholeImage,
		OcrSelection,
		
		InAppMessageOff,
		InAppMessageHelp,
		InAppMessageAll,

		SnappingOn,
		SnappingOff,

		FavoriteAdded,
		FavoriteRemoved,

		StampSearchFilterChanged,

		//VIDEO FROM IMAGES EVENTS
		VFI_CreateFromFileMenu,
		VFI_CreateFromCreateButton,
		VFI_StartRecording,
		VFI_PauseRecording,
		VFI_RestartRecording,
		VFI_StopRecording,

		//TOOL EVENTS
		Tools_CalloutWithArrowTail,

		//TEMPLATES EVENTS
		TemplatesClickedDownloadMoreLink,

		//EDITOR EVENTS (003)
		ClickedDownloadMoreTemplates,
		/// <summary>
		/// New events here keep the numbering of all earlier members only because they come after
		/// them.
		/// </summary>
		MaterialDownloadClickDownloadMaterialInNoSearchResults,
		MaterialDownloadClickDownloadMaterialInStampPanel,
		MaterialDownloadClickDownloadMaterialInCurrentCategory,
		MaterialDownloadClickDownloadMaterialInSearchResults,
		CalloutSwitchedToCalloutTabQuickstylePanel,
		PinVideo,
		PinImage,
		UnpinVideo,
		UnpinImage,
		CombineVideosCancel,
		CombineVideos,
		CreatedImageFromScratch,
		ToolProperties_FavoritedStyle,
		ToolProperties_NotFavoritedStyle,
		BuiltInCombineTemplateUsed,
		ToolThemeImportClicked,
		ThemeCreated,
		ToolThemesClicked,
		ThemeFontExported,
		ToolThemeExported,
		ToolThemeEntrySelected,
		SaveVideoFromImagesLibraryMenu,
		SaveVideoFromImagesFileMenu,
		SaveVideoFromImagesLibraryLeftButton,
		SaveVideoFromImagesEditorLeftButton,
		BlurSensitiveInfoMenuItemClick,
		VideoMenuAddVideoClips,
		/// <summary>
		/// Starts with a lower-case letter. Enum names are case-sensitive, so any text compared
		/// with it, e.g. in Enum.Parse, must match exactly.
		/// </summary>
		rearrangeCombineVideos,
		OnboardingGettingStartedCompleted,
		OnboardingWhatsNewCompleted,
		OnboardingTutorialViewed,
	}
}
