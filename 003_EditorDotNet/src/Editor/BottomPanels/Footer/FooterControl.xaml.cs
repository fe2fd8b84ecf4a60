using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.BottomPanel.Footer
{
	internal partial class FooterControl : UserControl
	{
		#region Constructor

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		public FooterControl()
		{
			InitializeComponent();
		}

		#endregion
	}
}
