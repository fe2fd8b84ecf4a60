/*
 * Two WPF template selectors choose gallery item templates by looking up named resources on the
 * nearest ancestor ItemsControl of the item's container. Each returns null when there is no such
 * ancestor, or when the item or data context is of a type it does not handle.
 */
using System.Windows;
using System.Windows.Controls;
using EditorDotNet.ToolProperties;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.ToolGallery
{
	internal sealed class GalleryItemStampTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var root = container.FindVisualAncestor<ItemsControl>();

			switch (item)
			{
				case PaintPropertiesVm _:
					return root?.FindResource("StampGalleryItemDataTemplate") as DataTemplate;
				case ToolPropertiesButtonItem _:
					return root?.FindResource("StampGalleryDownloadMoreTemplate") as DataTemplate;
			}
			return null;
		}
	}

	internal sealed class GalleryItemTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var root = container.FindVisualAncestor<ItemsControl>();
			if (root?.DataContext is ToolPropertiesPanelVm dataContext)
			{
				if (item is PaintPropertiesVm propertiesVm)
				{
					// Only the item equal to the panel's NewQuickStyleProperties gets the sample
					// template; every other paint properties item gets the default one.
					if (propertiesVm.Equals(dataContext.NewQuickStyleProperties))
					{
						return root.FindResource("SampleGalleryItemDataTemplate") as DataTemplate;
					}
					return root.FindResource("DefaultGalleryItemDataTemplate") as DataTemplate;
				}
			}
			return null;
		}
	}
}
