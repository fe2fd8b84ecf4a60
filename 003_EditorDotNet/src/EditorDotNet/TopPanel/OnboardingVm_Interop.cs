/*
 * Names each onboarding topic, and the view model keys its items and help lookups by these values.
 */
using Dispatch;
using Dispatch.RogueValues;

namespace EditorDotNet.TopPanel
{
	public enum OnboardingType
	{
	    InstallSnagit,
	    ImageCapture,
	    Markup,
	    Share,
	    Scrolling,
	    CreatePreset,
	    Panoramic,
	    Theme,
	    Customize,
	    Gif,
        Buy,
	}
}
