namespace SnagitCommonDotNet.Trackerbird
{
	/// <summary>
	/// TrackerGroup defines a group of events that are tracked under a feature
	/// IMPORTANT: these ids 1-x should match 1 to 1 with the list of destinations
	/// in the Revulytics account. In order to add a new category, it must first be added
	/// in Revulytics and then added here with the exact ID assigned by Revulytics
	/// </summary>
	public enum TrackerGroup
	{
		/// <summary>
		/// Each number is explicit, so reordering members is harmless but changing a number is not.
		/// </summary>
		None = 0,
		Editor = 1,	
		Video = 2,
		Capture = 3,
		Onboarding = 4,
		VideoFromImages = 5,
		InitCapture = 6,
		Templates = 7,

		// Editor groups (003)
		CombineImages = 8,
		MaterialDownload = 9,
		MarkupCallouts = 10,
		Pinning = 11,
		LibraryAndWorkFlow = 12,
		CaptureAndEdit = 13,
		ToolProperties = 14,
		SnagitEditor = 15,
		Downloading = 16,
		ThemeEditor = 17,
		AssetStore = 18,
		Library = 19,
		BlurSensitiveInfoSnagitEditor = 20,
		VideoMenu = 21,
		CombineVideo = 22,
	}
}
