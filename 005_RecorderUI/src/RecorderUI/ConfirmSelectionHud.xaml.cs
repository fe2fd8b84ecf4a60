/*
 * Code-behind that only loads the XAML layout of this user control.
 */
using System.Windows.Controls;

namespace RecorderUI
{
	public partial class ConfirmSelectionHud : UserControl
	{
		public ConfirmSelectionHud()
		{
			InitializeComponent();
		}
	}
}
