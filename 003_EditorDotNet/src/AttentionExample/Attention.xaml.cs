using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace AttentionExample
{
	/// <summary>
	/// Interaction logic for Attention.xaml
	/// </summary>
	public partial class Attention : Button
	{
		public Attention()
		{
			// Loads the content and style defined in Attention.xaml into this Button.
			InitializeComponent();
		}
	}
}
