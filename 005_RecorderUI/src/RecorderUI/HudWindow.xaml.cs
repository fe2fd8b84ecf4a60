/*
 * Code-behind that only loads this window's XAML layout; HudWindowWrapper creates and drives it.
 */
using System.Windows;

namespace RecorderUI
{
	public partial class HudWindow : Window
	{
		public HudWindow()
		{
			InitializeComponent();
		}
	}
}
