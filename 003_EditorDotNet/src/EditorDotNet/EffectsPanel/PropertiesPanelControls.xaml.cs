using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using EditorDotNet.ResourceDictionaries;
using WPFCommonControls.Controls;

// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable CheckNamespace
namespace EditorDotNet.EffectsPanel
// ReSharper restore CheckNamespace
{
	/// <summary>
	/// Interaction logic for PropertiesPanelControls.xaml
	/// </summary>
	public partial class PropertiesPanelControls : UserControl
	{
		public PropertiesPanelControls()
		{
			// Builds the content declared in the XAML; skipping it leaves the control empty and
			// its named fields null.
			InitializeComponent();
		}
	}
}
