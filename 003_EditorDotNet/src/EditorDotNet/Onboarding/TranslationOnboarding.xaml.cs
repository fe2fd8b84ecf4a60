/*
 * Partial code-behind class that only loads its XAML markup when constructed.
 */
using System.CodeDom.Compiler;

namespace EditorDotNet.Onboarding
{
    public partial class TranslationOnboarding
    {
        public TranslationOnboarding()
        {
            InitializeComponent();
        }
    }
}
