/*
 * A WPF user control with no logic of its own beyond loading its XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;
using EditorDotNet;
using EditorDotNet.CombineImages.Controls;

namespace EditorDotNet.CombineImages.Controls
{
	public partial class AddSectionPopupLegacy : UserControl
	{
		public AddSectionPopupLegacy()
		{
			// Builds the elements declared in the paired XAML markup.
			InitializeComponent();
		}
	}
}
