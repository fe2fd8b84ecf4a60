/*
 * Chooses how a combo box shows its data: when the container has a ComboBoxItem ancestor it gets
 * DropDownTemplate, otherwise SelectedTemplate for the closed box.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.Utils
{
    internal sealed class ComboBoxItemTemplateSelector : DataTemplateSelector
	{
		public DataTemplate SelectedTemplate { get; set; }
		public DataTemplate DropDownTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var comboBoxItem = container.FindVisualAncestor<ComboBoxItem>();
			return comboBoxItem == null ? SelectedTemplate : DropDownTemplate;
		}
	}
}
