/*
 * Onboarding topics, from installing and capturing through sharing, recording, buying, grabbing
 * text and selecting all.
 */
namespace EditorDotNet.Onboarding
{
  internal enum OnboardingType
  {
    InstallSnagit,
    Capture,
    Markup,
    Share,
    Record,
    Buy,
    GenerativeCamtasiaOnline,
    StepsToCamtasiaEditor,
    OpenInCamtasiaOnline,
    GrabText,
    SelectAll
  }
}
