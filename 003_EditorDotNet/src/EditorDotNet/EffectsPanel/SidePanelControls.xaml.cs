/*
 * Code-behind for a side-panel user control; its constructor only builds the content declared in
 * the control's XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EditorDotNet.EffectsPanel;
using EditorDotNet.ResourceDictionaries;
using EditorDotNet.Stamps;

namespace EditorDotNet.EffectsPanel
{
	/// <summary>
	/// Interaction logic for SidePanelControls.xaml
	/// </summary>
	public partial class SidePanelControls : UserControl
	{
		public SidePanelControls()
		{
			// Loads the XAML layout, so elements named in markup stay null until this call
			// returns.
			InitializeComponent();
		}
	}
}
