using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using EditorDotNet.Controllers;
using EditorDotNet.Utils;
using static TechSmith.DependencyInjection.Dependency;
using WPFCommonViewModel.CommandWrappers;

namespace EditorDotNet.Effects
{
	/// <summary>
	/// Interaction logic for EffectsPanelControls.xaml
	/// </summary>
	public partial class EffectsPanelControls : UserControl
	{
		public EffectsPanelControls()
		{
			InitializeComponent();
		}

		public void SetFocus()
		{
			// Focus on first quick effect option, if available
			if (QuickEffectsGalleryRowDefinition.ActualHeight > 0)
			{
				if (QuickEffectsScrollViewer?.MoveFocus(new TraversalRequest(FocusNavigationDirection.First)) == true)
				{
					return;
				}
			}
			HelpButton?.Focus();
		}

		private void OnPopupBackgroundRectangleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Explicitly make sure the popup has focus because if we don't then the focus stays on the
			// effect button in the command panel and in the keyboard navigation order the effect popup is skipped
			PopupBackgroundRectangle.Focus();
		}
	}
}
