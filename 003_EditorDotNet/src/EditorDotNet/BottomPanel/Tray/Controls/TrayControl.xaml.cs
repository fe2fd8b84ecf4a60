/*
 * Code-behind for the tray user control; it only loads the content defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.BottomPanel.Tray.Controls
{
	internal partial class TrayControl : UserControl
	{
		#region Constructor

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public TrayControl()
		{
			InitializeComponent();
		}

		#endregion
	}
}
