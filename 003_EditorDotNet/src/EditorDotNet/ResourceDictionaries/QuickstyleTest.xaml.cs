using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.ResourceDictionaries
{
	/// <summary>
	/// Interaction logic for QuickstyleTest.xaml
	/// </summary>
	public partial class QuickstyleTest : UserControl
	{
		public QuickstyleTest()
		{
			// The control has no visual content until this loads its markup.
			InitializeComponent();
		}
	}
}
