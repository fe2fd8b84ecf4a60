/*
 * Code-behind for the crop floaty user control: it only loads its XAML content, and CropFloatyVm
 * supplies its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using EditorDotNet.Utils;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolProperties
{
	/// <summary>
	/// Interaction logic for CropFloaty.xaml
	/// </summary>
	public partial class CropFloaty : UserControl
	{
		public CropFloaty()
		{
			InitializeComponent();
		}
	}
}
