/*
 * When the wrap panel loads, it scrolls to the selected video item with the largest
 * SelectionIndex, so that item is in view.
 */
using EditorDotNet.CombineVideos.ViewModels;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet.Controls;
using System.Linq;
using System.Windows;

namespace EditorDotNet.CombineVideos
{
	internal class ScrollToLastSelectedItemBehavior : Behavior<VirtualizingWrapPanel>
	{
		public CombineVideosDialogViewModel ViewModel
		{
			get { return (CombineVideosDialogViewModel)GetValue(ViewModelProperty); }
			set { SetValue(ViewModelProperty, value); }
		}

		public static readonly DependencyProperty ViewModelProperty =
			DependencyProperty.Register("ViewModel", typeof(CombineVideosDialogViewModel), typeof(ScrollToLastSelectedItemBehavior), new PropertyMetadata(null));

		protected override void OnAttached()
		{
			AssociatedObject.Loaded += AssociatedObject_Loaded;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Loaded -= AssociatedObject_Loaded;
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			if (ViewModel == null)
			{
				return;
			}

			// The item with the largest SelectionIndex is chosen. If no item is selected, lastItem
			// is null and the panel is brought to index 0. For example, selection indexes 1, 4 and
			// 2 pick the item with 4.
			var lastItem = ViewModel.SelectedItems.OrderByDescending(i => i.SelectionIndex).FirstOrDefault();
			int scrollToIndex = lastItem == null ? 0 : ViewModel.Items.IndexOf(lastItem);
			AssociatedObject.BringIndexIntoViewPublic(scrollToIndex);
		}
	}
}
