/*
 * Builds the dialog's view model from the candidate clips, sorts and preselects them, wires the
 * sort and combine commands, starts the thumbnails and shows the dialog without blocking. The
 * returned task completes when the dialog closes, not when a combine started from it finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EditorDotNet.CombineVideos.ViewModels;
using EditorDotNet.Thumbnail;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;

namespace EditorDotNet.CombineVideos
{
	/// <summary>Shows <see cref="CombineVideosDialog"/> over the editor: the candidate clips, the chosen ones preselected in order.</summary>
	internal static class CombineVideosDialogPresenter
	{
		public static Task Show(CombineVideos combineVideos,
			List<string> selectedVideos,
			List<string> libraryVideos,
			ICombineVideosController controller,
			IThumbnailHelper thumbnailHelper,
			IParentWindowWrapper parentWindow)
		{
			// Selected paths come first, so Distinct, which keeps the first of case-insensitive
			// duplicates, keeps the selected spelling; files that no longer exist are dropped.
			var candidates = selectedVideos.Concat(libraryVideos)
				.Where(File.Exists)
				.Distinct(StringComparer.OrdinalIgnoreCase)
				.ToList();

			var viewModel = new CombineVideosDialogViewModel
			{
				Items = new ObservableCollection<VideoItemViewModel>(candidates.Select(p => new VideoItemViewModel(p, thumbnailHelper, controller))),
			};
			Sort(viewModel);
			// Preselection is by file name without extension, called in the order the paths were
			// passed.
			foreach (var path in selectedVideos)
			{
				viewModel.SelectItemByFileName(Path.GetFileNameWithoutExtension(path));
			}

			viewModel.RefreshCumulativeDuration();

			var dialog = new CombineVideosDialog { DataContext = viewModel };
			var closed = new TaskCompletionSource<bool>();
			dialog.Closed += (s, e) => closed.TrySetResult(true);

			viewModel.UpdateSort = new RelayCommand<object>(parameter =>
			{
				if (parameter is SortingField field)
				{
					// Clicking the current field again flips the direction; a different field
					// starts ascending. For example, FileName ascending, then FileName again,
					// gives descending; then Size gives ascending.
					viewModel.IsDescending = field == viewModel.SortingField && !viewModel.IsDescending;
					viewModel.SortingField = field;
				}

				Sort(viewModel);
			});
			viewModel.CombineVideosCommand = new RelayCommand(async () =>
			{
				var paths = viewModel.SelectedItems.OrderBy(i => i.SelectionIndex).Select(i => i.FilePath).ToList();
				// The dialog closes before the combine is awaited, so the task returned by Show
				// completes first.
				dialog.Close();
				await combineVideos.CombineMp4s(paths);
			}, () => viewModel.CanCombine && !combineVideos.IsCombining);

			foreach (var item in viewModel.Items)
			{
				item.InitializeThumbnailAsync().FireAndForget();
			}

			dialog.Show(parentWindow.Handle);
			return closed.Task;
		}

		private static void Sort(CombineVideosDialogViewModel viewModel)
		{
			Func<VideoItemViewModel, object> key;
			switch (viewModel.SortingField)
			{
				case SortingField.DateCreated:
					key = i => i.DateCreated;
					break;
				case SortingField.FileName:
					key = i => i.FileName;
					break;
				case SortingField.Size:
					key = i => i.Size;
					break;
				// Any other field, including the default, sorts by modification date.
				default:
					key = i => i.DateModified;
					break;
			}

			var sorted = viewModel.IsDescending ? viewModel.Items.OrderByDescending(key) : viewModel.Items.OrderBy(key);
			// Items is replaced with a new collection rather than reordered in place.
			viewModel.Items = new ObservableCollection<VideoItemViewModel>(sorted.ToList());
		}
	}
}
