/*
 * WPF window code-behind; all content and behavior come from its XAML.
 */
using System.Windows;

namespace EditorDotNet.Onboarding
{
    public partial class HtmlOnboardingWindow : Window
    {
        public HtmlOnboardingWindow()
        {
            // Loads the XAML-defined layout; without it the window shows nothing.
            InitializeComponent();
        }
    }
}
