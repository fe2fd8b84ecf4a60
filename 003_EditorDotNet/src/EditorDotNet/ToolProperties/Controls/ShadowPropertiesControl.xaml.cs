using System.Windows.Controls;

namespace EditorDotNet.ToolProperties
{
	/// <summary>
	/// Interaction logic for ShadowPropertiesControl.xaml
	/// </summary>
	public partial class ShadowPropertiesControl : UserControl
	{
		public ShadowPropertiesControl()
		{
			InitializeComponent();
		}
	}
}
