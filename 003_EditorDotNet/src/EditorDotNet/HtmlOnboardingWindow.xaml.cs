/*
 * Code-behind for the tutorial window; its constructor only loads the XAML-defined content.
 */
using System.Windows;

namespace EditorDotNet
{
  public partial class HtmlOnboardingWindow : Window
  {
    public HtmlOnboardingWindow()
    {
      InitializeComponent();
    }
  }
}
