using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EditorDotNet.Utils;

namespace EditorDotNet.BottomPanel.Footer
{
	internal partial class FooterControl : UserControl
	{
		#region Constructor

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public FooterControl()
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>Unchecking the effects or properties toggle hides the side panel.</summary>
		private void SidePanelToggle_Click(object sender, RoutedEventArgs e)
		{
			// IsChecked is bool?, so an indeterminate (null) state does not hide the panel.
			// Checking the toggle does not show the panel here.
			if (((ToggleButton)sender).IsChecked == false)
			{
				((FooterViewModel)DataContext).EditorState.SidePanelVisibility = SidePanelState.Hidden;
			}
		}
	}
}
