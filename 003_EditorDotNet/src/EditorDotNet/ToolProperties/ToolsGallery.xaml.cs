using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EditorDotNet.ToolThemes;

namespace EditorDotNet.ToolProperties
{
	/// <summary>
	/// Interaction logic for ToolsGallery.xaml
	/// </summary>
	public partial class ToolsGalleryControl : UserControl
	{
		public ToolsGalleryControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This function moves focus to the first visual element inside the ToolsGallery. This is important
		/// when clicking on a tool mode button since it moves focus to the tools gallery so that the keyboard
		/// controls work inside the tool gallery instead of the control behind the control. It should't 
		/// be used for anything else.
		/// </summary>
		public bool SetFocus()
		{
			return MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
		}

		/// <summary>
		/// A change of the chosen theme (the user's, or the theme manager's own going back to the last theme) runs
		/// ToolThemeSelectedCommand once the gallery is shown; the first selection, the binding's, does not choose the theme again.
		/// </summary>
		private void OnThemeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ThemesComboBox.IsLoaded)
				(ThemesComboBox.DataContext as ToolThemesVm)?.ToolThemeSelectedCommand.Execute(ThemesComboBox.SelectedItem);
		}
	}
}
