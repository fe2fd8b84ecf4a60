using CodeGeneration;

namespace EditorDotNet.Options
{
  [GenerateInteropController]
  public interface IEditorOptionsController
  {
    EditorOptions GetCurrentOptions();
    void SetEditorOptions(EditorOptions options);

    /// <summary>
    /// Indicates whether the user has agreed to v3 Onboarding Data Collection's terms
    /// </summary>
    /// <param name="optIn">Whether the user wants to opt in to data collection</param>
    void OnTrackOnboardingOptOut(bool optIn);

    void OnChangeApplicationLanguage(string newLanguage);

    void RestartApplication();

    void UpdateApplicationTheme();
    void BeginUpdateLibraryStore();
    void EndUpdateLibraryStore();

    string UnzipSnagArchive(string snagArchiveLocation);
  }
}
