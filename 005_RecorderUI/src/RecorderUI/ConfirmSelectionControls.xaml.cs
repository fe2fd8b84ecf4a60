/*
 * Code-behind that only loads this user control's XAML layout.
 */
using System.Windows.Controls;

namespace RecorderUI
{
	public partial class ConfirmSelectionControls : UserControl
	{
		public ConfirmSelectionControls()
		{
			InitializeComponent();
		}
	}
}
