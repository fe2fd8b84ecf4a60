/*
 * Tracks which library videos are chosen for combining and the 1-based order in which they are
 * joined. Selection arrives from list box changes through SelectedVideosChangedCommand, or from
 * calls by file name that select, deselect or move an item. Each path sets IsSelected and
 * SelectionIndex on the item view models and keeps the indices numbered from 1. After a
 * deselection or a list selection change, the total duration is recomputed and a CanCombine change
 * is raised, since that property is computed and has no setter.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using SnagitCommonDotNet.Profing;
using DragState = EditorDotNet.CombineVideos.DragState;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.CombineVideos.ViewModels
{
	internal sealed class CombineVideosDialogViewModel : ViewModelBase
	{
		// Constants
		public const double TrayItemHeight = 80;
		public const double TrayInsertAdornerWidth = 2;

		// Fields
		private ObservableCollection<VideoItemViewModel> _items;
		/// <summary>
		/// Several methods replace the whole collection, so bindings must follow the SelectedItems
		/// property rather than keep the first instance.
		/// </summary>
		private ObservableCollection<VideoItemViewModel> _selectedItems = new ObservableCollection<VideoItemViewModel>();
		private TimeSpan _cumulativeVideoDuration;
		private bool _isDescending;
		private SortingField _sortingField;
		private DragState _dragState;
		private ICommand _combineVideosCommand;
		private ICommand _updateSort;
		private ICommand _selectedVideosChangedCommand;
		private ICommand _deselectItemCommand;

		// Properties
		public ObservableCollection<VideoItemViewModel> Items
		{
			get { return _items; }
			set { SetProperty(ref _items, value); }
		}

		public TimeSpan CumulativeVideoDuration
		{
			get { return _cumulativeVideoDuration; }
			private set { SetProperty(ref _cumulativeVideoDuration, value); }
		}

		public ObservableCollection<VideoItemViewModel> SelectedItems
		{
			get { return _selectedItems; }
			private set { SetProperty(ref _selectedItems, value); }
		}

		/// <summary>
		/// True only when two or more videos are selected; a null collection gives false.
		/// </summary>
		public bool CanCombine => SelectedItems?.Count > 1;

		public bool IsDescending
		{
			get { return _isDescending; }
			set { SetProperty(ref _isDescending, value); }
		}

		public SortingField SortingField
		{
			get { return _sortingField; }
			set { SetProperty(ref _sortingField, value); }
		}

		public DragState DragState
		{
			get { return _dragState; }
			set { SetProperty(ref _dragState, value); }
		}

		public ICommand CombineVideosCommand
		{
			get { return _combineVideosCommand; }
			set { SetProperty(ref _combineVideosCommand, value); }
		}

		public ICommand UpdateSort
		{
			get { return _updateSort; }
			set { SetProperty(ref _updateSort, value); }
		}

		public ICommand SelectedVideosChangedCommand
		{
			get
			{
				return _selectedVideosChangedCommand ??
					  (_selectedVideosChangedCommand = new RelayCommand<SelectionChangedEventArgs>(args =>
					  {
						  // Newly added items get indices after the current count, in AddedItems
						  // order. With 2 already selected, two additions become 3 and 4. Items
						  // already flagged as selected keep their index.
						  args.AddedItems.Cast<VideoItemViewModel>().Select((a, b) => new { Item = a, Index = b })
							.ToList().ForEach(a =>
							{
								if (!a.Item.IsSelected)
								{
									a.Item.IsSelected = true;
									a.Item.SelectionIndex = SelectedItems.Count + a.Index + 1;
								}
							});

						  // Removals are applied before additions, so an item in both lists ends
						  // up added.
						  args.RemovedItems.Cast<VideoItemViewModel>().ToList().ForEach(item =>
						  {
							  SelectedItems.Remove(item);
							  item.IsSelected = false;
						  });
						  args.AddedItems.Cast<VideoItemViewModel>().ToList().ForEach(item => SelectedItems.Add(item));

						  // Distinct drops an item added twice, such as one already selected by
						  // file name; this also replaces the collection instance.
						  SelectedItems = new ObservableCollection<VideoItemViewModel>(
							  SelectedItems.Distinct());

						  OnPropertyChanged(nameof(CanCombine));

						  // Update SelectionIndex values after adding and removing items.
						  SelectedItems.OrderBy(item => item.SelectionIndex)
							.Select((item, index) => new { Item = item, Index = index })
							.ToList().ForEach(e => e.Item.SelectionIndex = e.Index + 1);
						  RefreshCumulativeDuration();
					  }));
			}
		}

		public void RefreshCumulativeDuration()
		{
			// Aggregate throws on an empty sequence, hence the explicit zero when nothing is
			// selected.
			CumulativeVideoDuration = SelectedItems.Count < 1 ?
				TimeSpan.Zero : SelectedItems.Select(vm => vm.Duration).Aggregate((a, b) => a + b);
		}

		public ICommand DeselectItemCommand
		{
			get
			{
				return _deselectItemCommand ??
					  (_deselectItemCommand = new RelayCommand<VideoItemViewModel>(DeselectItem));
			}
		}

		// Returns the selection index of the item with the specified file name.
		// -1 is returned if no item was found with the provided file name.
		public int GetSelectionIndexByFileName(string fileName)
		{
			var item = SelectedItems.FirstOrDefault(i => i.FileName == fileName);
			return item?.SelectionIndex ?? -1;
		}

		// Moves the item at specified selection index to the new selection index.
		public void MoveItemBySelectionIndex(int oldIndex, int newIndex)
		{
			// The sorted copy has the item with index i at position i-1; both indices must lie in
			// 1..count. Moving 3 to 1 in [A1,B2,C3] bumps A to 2 and B to 3, then sets C to 1.
			// Moving 1 to 3 lowers C to 2 and B to 1, then sets A to 3.
			var temp = Items.Where(item => item.IsSelected).OrderBy(item => item.SelectionIndex).ToList();
			if (oldIndex > newIndex)
			{
				for (int i = newIndex; i < oldIndex; i++)
				{
					temp[i - 1].SelectionIndex++;
				}
			}
			else
			{
				for (int i = newIndex; i > oldIndex; i--)
				{
					temp[i - 1].SelectionIndex--;
				}
			}
			// The loops change only index values, not list positions, so this slot still holds the
			// moved item.
			temp[oldIndex - 1].SelectionIndex = newIndex;
			SelectedItems = temp.ToObservableCollection();
		}

		// Updates the SelectedItems collection after selecting an item.
		public void SelectItemByFileName(string fileName, int targetSelectionIndex = -1)
		{
			var item = Items.FirstOrDefault(i => i.FileName == fileName);
			if (item != null && item.IsSelected == false)
			{
				item.SelectionIndex = SelectedItems.Count + 1; // count before adding to collection.
				item.IsSelected = true;
				// A target of zero or less means append at the end, which makes the move leave the
				// index unchanged. The item joins SelectedItems only when the move rebuilds it
				// from Items flagged as selected.
				targetSelectionIndex = targetSelectionIndex > 0 ? targetSelectionIndex : item.SelectionIndex;
				MoveItemBySelectionIndex(item.SelectionIndex, targetSelectionIndex);
			}
		}

		// Updates the SelectedItems collection after deselecting an item.
		public void DeselectItemByFileName(string fileName)
		{
			var item = Items.FirstOrDefault(i => i.FileName == fileName);
			if (item != null)
			{
				DeselectItem(item);
			}
		}

		// Updates the SelectedItems collection after deselecting an item.
		public void DeselectItem(VideoItemViewModel item)
		{
			item.IsSelected = false;
			SelectedItems.Remove(item);
			// Closes the gap left by the removed item: deselecting 2 from [1,2,3] turns 3 into 2.
			SelectedItems.OrderBy(i => i.SelectionIndex).Select((a, b) => new { Item = a, Index = b })
			  .ToList().ForEach(e => e.Item.SelectionIndex = e.Index + 1);
			OnPropertyChanged(nameof(CanCombine));
			RefreshCumulativeDuration();
		}
	}
}
