/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet
{
  public partial class OnboardingControl : UserControl
  {
    public OnboardingControl()
    {
      this.InitializeComponent();
    }
  }
}
