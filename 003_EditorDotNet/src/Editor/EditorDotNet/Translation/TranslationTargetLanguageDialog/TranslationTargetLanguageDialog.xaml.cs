using SnagitCommonDotNet.Controls;

namespace EditorDotNet.TranslationTargetLanguageDialog
{
    public partial class TranslationTargetLanguageDialog : CommonWindow
    {
        public TranslationTargetLanguageDialog()
        {
            InitializeComponent();
        }
    }
}
