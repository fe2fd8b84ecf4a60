using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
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
	}
}
