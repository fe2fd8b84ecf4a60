using CodeGeneration;

namespace EditorDotNet.Translation
{
    /// <summary>Callout translation, called by the host: asks the user for the language of the selected items.</summary>
    [GenerateInteropInterface]
    public interface ITranslationInterop
    {
        /// <summary>
        /// languageCode fills the dialog's field at first. On OK, the trimmed entry comes back
        /// through UpdateLanguageForSelectedItems.
        /// </summary>
        void DisplayLanguageSelectionDialog(string languageCode);
    }

    /// <summary>Callout translation, implemented by the host.</summary>
    [GenerateInteropController]
    public interface ITranslationController
    {
        /// <summary>Exports the callouts of the selected items for translation (XLIFF) and imports the translations back.</summary>
        void TranslateItems();

        bool TranslateItemsEnabled();

        /// <summary>Sets the target language of the selected items.</summary>
        void UpdateLanguageForSelectedItems(string languageCode);
    }
}
