/*
 * Holds the string keys that name help and web redirect targets, as one static class of read-only
 * fields.
 */
using System.Windows.Markup;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// The fields are static readonly rather than const, so they cannot appear in switch case
	/// labels or attribute arguments; XAML reaches them through x:Static.
	/// </summary>
	public static class Redirects
	{
		/// <summary>
		/// Upper-case HELP_ keys name help topics. The field name does not always match the key:
		/// HelpAllInOneTab holds HELP_ALLINONE, and HelpTutorialSmartMove holds HELP_SMARTMOVE
		/// without TUTORIAL.
		/// </summary>
		public static readonly string HelpPreset = "HELP_PRESET";
		public static readonly string HelpOneClick = "HELP_ONECLICK";
		public static readonly string HelpWhatsNew = "HELP_WHATSNEW";
		public static readonly string HelpAllInOneTab = "HELP_ALLINONE";
		public static readonly string HelpImageTab = "HELP_IMAGETAB";
		public static readonly string HelpVideoTab = "HELP_VIDEOTAB";
		public static readonly string HelpDelay = "HELP_DELAY";
		public static readonly string HelpSchedule = "HELP_SCHEDULE";
		public static readonly string HelpInterval = "HELP_INTERVAL";
		public static readonly string HelpCreateTheme = "HELP_CREATETHEME";
		public static readonly string HelpEditTheme = "HELP_EDITTHEME";
		public static readonly string HelpTutorialFirstCapture = "HELP_TUTORIAL_FIRSTCAPTURE";
		public static readonly string HelpTutorialScrollingCapture = "HELP_TUTORIAL_SCROLLINGCAPTURE";
		public static readonly string HelpTutorialSmartMove = "HELP_SMARTMOVE";
		public static readonly string HelpTutorialSimplify = "HELP_TUTORIAL_SIMPLIFY";
		public static readonly string HelpTutorialPanoramicCapture = "HELP_TUTORIAL_PANORAMICCAPTURE";
		public static readonly string HelpTutorialGif = "HELP_TUTORIAL_GIF";
		public static readonly string HelpTutorialMarkup = "HELP_TUTORIAL_MARKUP";
		public static readonly string HelpTutorialShare = "HELP_TUTORIAL_SHARE";
		public static readonly string HelpGrabText = "HELP_GRABTEXT";
		/// <summary>
		/// One key per options tab: general, editor, outputs, library and advanced.
		/// </summary>
		public static readonly string HelpEditorOptionsGeneral = "HELP_EDITOROPTIONS_GENERAL";
		public static readonly string HelpEditorOptionsEditor = "HELP_EDITOROPTIONS_EDITOR";
		public static readonly string HelpEditorOptionsOutputs = "HELP_EDITOROPTIONS_OUTPUTS";
		public static readonly string HelpEditorOptionsLibrary = "HELP_EDITOROPTIONS_LIBRARY";
		public static readonly string HelpEditorOptionsAdvanced = "HELP_EDITOROPTIONS_ADVANCED";
		/// <summary>
		/// From here the keys switch to lower-case single words with no prefix. The string value,
		/// not the field name, is what leaves this class, so NotificationsLearnMore yields
		/// ipnshowmorebtn and GetMoreOutputs yields snagitaccessories.
		/// </summary>
		public static readonly string SnagitLearningCenter = "snagitlearningcenter";
		public static readonly string SnagitFeedback = "snagitfeedback";
		public static readonly string TSSupport = "tssupport";
		public static readonly string TSProducts = "tsproducts";
		public static readonly string TudiMoreInfo = "tudimoreinfo";
		public static readonly string NotificationsLearnMore = "ipnshowmorebtn";
		public static readonly string NoWebcamSamplesReceived = "webcamfailnosamples";
		public static readonly string AudioDeviceAccessDenied = "audiodeviceaccessdenied";
		public static readonly string GetMoreOutputs = "snagitaccessories";
		/// <summary>
		/// Asset store keys return to upper case with a SNAGIT_ prefix, as does AssetStoreTemplates
		/// further down.
		/// </summary>
		public static readonly string AssetStoreThemes = "SNAGIT_ASSET_THEMES";
		public static readonly string HelpCombine = "HELP_COMBINE";
		/// <summary>
		/// Two tutorial fields use an ONBOARDING_ prefix rather than HELP_TUTORIAL_, so searching
		/// for tutorial keys by prefix misses them.
		/// </summary>
		public static readonly string HelpTutorialFavorites = "ONBOARDING_FAVORITES";
		public static readonly string HelpTutorialVideoFromImages = "ONBOARDING_VIDEO_FROM_IMAGES";
		public static readonly string AssetStoreTemplates = "SNAGIT_ASSET_TEMPLATES";
		public static readonly string SnagitHelp = "HELP_SNAGIT";
		public static readonly string HelpTooltipShare = "HELP_TOOLTIP_SHARE";
		public static readonly string HelpTutorialRecord = "HELP_TUTORIAL_RECORD";
		public static readonly string HelpTutorialGrabText = "HELP_TUTORIAL_GRABTEXT";
		public static readonly string HelpTutorialSelectAll = "HELP_TUTORIAL_SELECTALL";
	}
}
