/*
 * Learning center tabs: getting started, learn and what's new.
 */
namespace EditorDotNet.Onboarding
{
  internal enum LearningCenterTabType
  {
    GettingStarted,
    Learn,
    WhatsNew
  }
}
