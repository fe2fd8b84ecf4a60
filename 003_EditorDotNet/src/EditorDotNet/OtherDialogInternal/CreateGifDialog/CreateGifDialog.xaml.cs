/*
 * Code-behind for the GIF dialog window, whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.CreateGifDialog
{
	public partial class CreateGifDialogContent : CommonWindow
	{
		public CreateGifDialogContent()
		{
			InitializeComponent();
		}
	}
}
