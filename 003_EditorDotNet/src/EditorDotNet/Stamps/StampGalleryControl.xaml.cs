using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EditorDotNet.ToolProperties;
using WPFCommonControls;
using WPFCommonViewModel;

#pragma warning disable 1591

namespace EditorDotNet.Stamps
{
	/// <summary>
	/// Interaction logic for StampGalleryControl.xaml
	/// </summary>
	public partial class StampGalleryControl : UserControl
	{
		public StampGalleryControl()
		{
			InitializeComponent();
		}

		/// <summary>The plus button: more stamps of the category's store package, matching the search when there is one.</summary>
		private void OnDownloadMoreStamps(object sender, RoutedEventArgs e)
		{
			if (DataContext is not ToolPropertiesPanelVm panel)
				return;

			// This is null when the unfiltered gallery has no packages, and null is then passed to
			// the command unchanged.
			var category = panel.UnfilteredCurrentStampGallery?.StampPackages?.FirstOrDefault()?.AssetCategory;
			// With no search, the command gets the category alone. Otherwise it gets a two-element
			// array of category then search text.
			if (string.IsNullOrEmpty(panel.StampSearchFilter))
				panel.DownloadStampsCommandFromPlusButtonNoSearch.Execute(category);
			else
				panel.DownloadStampsCommandFromPlusButtonWithSearch.Execute(new[] { category, panel.StampSearchFilter });
		}

		/// <summary>The download button: stamps matching the search (whether the category is shown unfiltered, the search, the category).</summary>
		private void OnDownloadStamps(object sender, RoutedEventArgs e)
		{
			// The command reads these by position: the "show unfiltered" flag, the search text,
			// then the gallery.
			if (DataContext is ToolPropertiesPanelVm panel)
				panel.DownloadStampsCommand.Execute(new object[] { string.IsNullOrEmpty(panel.StampSearchFilter), panel.StampSearchFilter, panel.UnfilteredCurrentStampGallery });
		}
	}
}
