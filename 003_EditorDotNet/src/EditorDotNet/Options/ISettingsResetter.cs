/*
 * Resets settings in one call; as an internal interface, it is visible only inside this assembly.
 */
namespace EditorDotNet.Options
{
  internal interface ISettingsResetter
  {
    void ResetSettings();
  }
}
