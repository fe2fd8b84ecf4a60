/*
 * Turns off the saving of configuration when the application exits.
 */
using CodeGeneration;

namespace EditorDotNet.Options
{
  [GenerateInteropController]
  public interface ISettingsResetterController
  {
    void DisableConfigSavingOnExit();
  }
}
