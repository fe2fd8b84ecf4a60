/*
 * Shows a modal target-language dialog prefilled with a language code. When the user accepts it,
 * the trimmed code is passed to the translation controller to update the selected items.
 */
using System.Windows.Interop;
using EditorDotNet.TranslationTargetLanguageDialog;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.Translation
{
    public class TranslationInterop : ITranslationInterop
    {
        /// <summary>
        /// Static, so every construction overwrites the controller that all instances share.
        /// </summary>
        private static ITranslationController _controller;

        public TranslationInterop(ITranslationController controller)
        {
            _controller = controller;
        }

        public void DisplayLanguageSelectionDialog(string languageCode)
        {
            var langSelectDlg = new TranslationTargetLanguageDialog.TranslationTargetLanguageDialog();
            var dialogViewModel = new TranslationTargetLanguageVm()
            {
                EnteredLanguageCode = languageCode,
                DialogTitle = Resources.EditTranslatedLanguageDlgTitle,
                DialogMessage = Resources.SpecifyTargetLanguage
            };

            langSelectDlg.DataContext = dialogViewModel;

            // The dialog is owned by the window handle from the resolved parent window wrapper.
            var dlgResult = langSelectDlg.ShowDialog(DependencyContainer.Resolve<IParentWindowWrapper>().Handle);
            // A null or false result means the dialog was cancelled or closed, and the selected
            // items are left unchanged.
            if (dlgResult == null || !dlgResult.Value)
            {
                return;
            }

            _controller.UpdateLanguageForSelectedItems(dialogViewModel.EnteredLanguageCode.Trim());
        }
    }
}
