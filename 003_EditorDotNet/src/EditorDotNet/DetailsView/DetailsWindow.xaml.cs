/*
 * Window code-behind that only loads its XAML-defined layout when constructed.
 */
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.DetailsView
{
	public partial class DetailsWindow : CommonWindow
	{
		public DetailsWindow()
		{
			InitializeComponent();
		}
	}
}
