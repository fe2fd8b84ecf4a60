using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using EditorDotNet.CombineVideos.ViewModels;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet.Trackerbird;
#nullable enable
namespace EditorDotNet.CombineVideos.Behaviors
{
	/// <summary>
	/// Behavior to handle the drag/drop operations into the tray ListBox.
	/// </summary>
	internal sealed class TrayDragDropBehavior : Behavior<ListBox>
	{
		/// <summary>
		/// Dependency property to indicate the brush to be used to show the visual aid pointer on inserting a new item into the tray.
		/// </summary>
		public static readonly DependencyProperty InsertPlaceholderBrushProperty =
			DependencyProperty.Register(nameof(InsertPlaceholderBrush), typeof(Brush), typeof(TrayDragDropBehavior));

		private readonly ITrackerbirdController _trackerbirdController;
		
		/// <summary>
		/// One-based insert position computed by OnDragOver and read by OnDrop: 1 means before the
		/// first item, Items.Count + 1 means after the last.
		/// </summary>
		private int _targetSelectionIndex;
		private VideoItemInsertAdorner? _insertAdorner;

		/// <summary>
		/// Indicates which Brush to use for the InsertAdorner
		/// </summary>
		public Brush? InsertPlaceholderBrush
		{
			get => (Brush?)GetValue(InsertPlaceholderBrushProperty);
			set => SetValue(InsertPlaceholderBrushProperty, value);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public TrayDragDropBehavior()
		{
			_trackerbirdController = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<ITrackerbirdController>();
		}

		/// <summary>
		/// Occurs when this behavior is attached to a framework element.
		/// </summary>
		protected override void OnAttached()
		{
			AssociatedObject.DragOver += OnDragOver;
			AssociatedObject.DragLeave += OnDragLeave;
			AssociatedObject.Drop += OnDrop;
		}

		/// <summary>
		/// Occurs when this behavior is detaching from a framework element.
		/// </summary>
		protected override void OnDetaching()
		{
			AssociatedObject.DragOver -= OnDragOver;
			AssociatedObject.DragLeave -= OnDragLeave;
			AssociatedObject.Drop -= OnDrop;
		}
		private void OnDragOver(object sender, DragEventArgs e)
		{
			var x = e.GetPosition(AssociatedObject).X;
			// Counts how many item midpoints lie left of the pointer, plus one. For example, with
			// three items and the pointer between the middles of the second and third, this ends
			// at 3.
			var selectionIndex = 1;
			var topLeft = 0.0;
			var trueLeft = 0.0;

			foreach (VideoItemViewModel item in AssociatedObject.Items)
			{
				var container = AssociatedObject.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
				var nextMin = container!.TranslatePoint(new Point(), AssociatedObject).X;
				var middle = nextMin + container.ActualWidth / 2;
				// Centres the 80-unit-high placeholder vertically in the item. For example, a
				// 100-high item gives a top of 10.
				topLeft = (container.ActualHeight - 80.0) / 2;
				trueLeft = nextMin;
				var flag = x < middle;

				if (flag)
				{
					break;
				}

				++selectionIndex;
				// If the loop never breaks, trueLeft ends at the right edge of the last item, so
				// the marker is drawn after it.
				trueLeft += container.ActualWidth;
			}

			_targetSelectionIndex = selectionIndex;
			
			// With no items there is no container to position against, so no placeholder is shown.
			if (AssociatedObject.Items.Count > 0)
			{
				ShowInsertAdorner(new Point(trueLeft, topLeft));
			}
		}

		private void OnDragLeave(object sender, DragEventArgs e)
		{
			var mousePosition = e.GetPosition(AssociatedObject);
			
			// hide the insert placeholder once the pointer has left the list box or the drop is not accepted
			if (VisualTreeHelper.HitTest(AssociatedObject, mousePosition) == null || e.Effects == DragDropEffects.None)
			{
				HideInsertAdorner();
			}
		}

		private void OnDrop(object sender, DragEventArgs e)
		{
			if (sender is ListBox)
			{
				if (AssociatedObject.DataContext is CombineVideosDialogViewModel viewModel)
				{
					if (e.Data.GetDataPresent(DataFormats.FileDrop))
					{
						var itemsDragged = e.Data.GetData(DataFormats.FileDrop) as string[];
						// Only the first dropped file is used; any others are ignored.
						var filePath = itemsDragged.FirstOrDefault();
						var fileName = Path.GetFileNameWithoutExtension(filePath);
						var existingSelectionIndex = viewModel.GetSelectionIndexByFileName(fileName);

						// -1 means the file is not yet in the tray, so it is inserted rather than
						// moved.
						if (existingSelectionIndex != -1)
						{
							if (existingSelectionIndex > _targetSelectionIndex)
							{
								viewModel.MoveItemBySelectionIndex(existingSelectionIndex, _targetSelectionIndex);
								_trackerbirdController.TrackEventUnderGroup(TrackerGroup.CombineVideo, TrackerEvent.rearrangeCombineVideos);
							}
							else
							if (existingSelectionIndex < (_targetSelectionIndex - 1))
							{
								viewModel.MoveItemBySelectionIndex(existingSelectionIndex, _targetSelectionIndex - 1);
								_trackerbirdController.TrackEventUnderGroup(TrackerGroup.CombineVideo, TrackerEvent.rearrangeCombineVideos);
							}
						}
						else
						{
							viewModel.SelectItemByFileName(fileName, _targetSelectionIndex);
						}
					}
				}
			}

			// Runs for every drop, including ones that change nothing.
			HideInsertAdorner();
		}

		private void ShowInsertAdorner(Point adornerTopLeft)
		{
			if (_insertAdorner == null)
			{
				_insertAdorner = new VideoItemInsertAdorner(AssociatedObject);
				AdornerLayer.GetAdornerLayer(AssociatedObject)?.Add(_insertAdorner);
			}

			var placeholderDimensions = new Size(2.0, 80.0);
			_insertAdorner.Show(adornerTopLeft, placeholderDimensions, InsertPlaceholderBrush);
		}

		private void HideInsertAdorner()
		{
			_insertAdorner?.Hide();
		}
	}
}
