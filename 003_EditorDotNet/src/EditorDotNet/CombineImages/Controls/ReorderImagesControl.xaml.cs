/*
 * Shows image thumbnails in an order the user can change by drag-swapping, and supports zoom and
 * deletion. Swaps move items inside the bound ObservableCollection. CommitSwap and DeleteItem then
 * relabel every item with its 1-based position. Items past NumSupportedImages are disabled. Zoom
 * changes ThumbnailScale in fixed steps, clamped to the range 0.5 to 2.7. Commands are created
 * lazily on first access, so XAML bindings can target them.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.AttachedBehaviors;
using WPFCommonViewModel.Command;
using EditorDotNet.CombineImages.Behaviors;
using EditorDotNet.CombineImages.ViewModels;


namespace EditorDotNet.CombineImages.Controls
{
    /// <summary>
    /// Interaction logic for ReorderImagesControl.xaml
    /// </summary>
    public partial class ReorderImagesControl : IItemsControlItemSwapperHost
    {
        private RelayCommand _zoomInCommand;
        private RelayCommand _zoomOutCommand;
        private RelayCommand<string> _deleteItemCommand;
        private RelayCommand _relabelImagesCollectionCommand;

        public static readonly DependencyProperty ImagesCollectionProperty =
            DependencyProperty.Register("ImagesCollection",
                                       typeof(ObservableCollection<CombineImagesItemVm>),
                                       typeof(ReorderImagesControl)); // no callback method

        public static readonly DependencyProperty ThumbnailScaleProperty =
            DependencyProperty.Register("ThumbnailScale",
                                       typeof(double),
                                       typeof (ReorderImagesControl),
                                       new PropertyMetadata(1.0));


        /// <summary>
        /// The parameterless constructor loads the XAML; passing false skips InitializeComponent,
        /// which leaves the markup unloaded.
        /// </summary>
        public ReorderImagesControl() : this(true) { }
        public ReorderImagesControl(bool initialize)
        {
            if (initialize)
                InitializeComponent();
        }

        public ObservableCollection<CombineImagesItemVm> ImagesCollection
        {
            get => (ObservableCollection<CombineImagesItemVm>)GetValue(ImagesCollectionProperty);
            set => SetValue(ImagesCollectionProperty, value);
        }
        
        public double ThumbnailScale
        {
            get => (double)GetValue(ThumbnailScaleProperty);
            set => SetValue(ThumbnailScaleProperty, value);
        }

        public static readonly DependencyProperty NumSupportedImagesProperty =
            DependencyProperty.Register("NumSupportedImages",
                typeof(int),
                typeof(ReorderImagesControl),
                new PropertyMetadata(10)); // the value here just provides an initial value

        /// <summary>
        /// Setting the value through this property also relabels items, so the enabled flags match
        /// the new limit.
        /// </summary>
        public int NumSupportedImages
        {
            get => (int)GetValue(NumSupportedImagesProperty);
            set
            {
                SetValue(NumSupportedImagesProperty, value);
                RelabelImagesCollection();
            }
        }

        public RelayCommand ZoomInCommand => _zoomInCommand ?? (_zoomInCommand = new RelayCommand(ZoomIn));

        public RelayCommand ZoomOutCommand => _zoomOutCommand ?? (_zoomOutCommand = new RelayCommand(ZoomOut));

        public double MinScale => 0.50;
        public double MaxScale => 2.7;
        public double ScaleStep => 0.5;


        /// <summary>
        /// A full step is taken while it stays within MaxScale; otherwise the scale snaps to
        /// MaxScale. Example: 1.0 goes to 1.5, then 2.0, then 2.5, and 2.5 snaps to 2.7 because 2.5
        /// is above 2.2.
        /// </summary>
        public void ZoomIn()
        {
            if (ThumbnailScale <= MaxScale - ScaleStep)
                ThumbnailScale += ScaleStep;
            else
                ThumbnailScale = MaxScale;
        }

        /// <summary>
        /// This mirrors ZoomIn with the floor at MinScale. Example: 2.7 goes to 2.2, 1.7, 1.2 and
        /// 0.7, and 0.7 snaps to 0.5 because it is below 1.0.
        /// </summary>
        public void ZoomOut()
        {
            if (ThumbnailScale >= MinScale + ScaleStep)
                ThumbnailScale -= ScaleStep;
            else
                ThumbnailScale = MinScale;
        }

        /// <summary>
        /// Move places the dragged item at the target's index and shifts the items in between.
        /// Labels are left stale until CommitSwap.
        /// </summary>
        public void Swap(object fromObject, object toObject)
        {
            if(fromObject is CombineImagesItemVm from)
                if (toObject is CombineImagesItemVm to)
                    ImagesCollection.Move(ImagesCollection.IndexOf(from), ImagesCollection.IndexOf(to));
        }

        public void CommitSwap()
        {
            RelabelImagesCollection();
        }

        public bool AllowSwap(object fromObject)
        {
            return true;
        }

        public RelayCommand<string> DeleteItemCommand => _deleteItemCommand ?? (_deleteItemCommand = new RelayCommand<string>(DeleteItem));
        public RelayCommand RelabelImagesCollectionCommand => _relabelImagesCollectionCommand ?? (_relabelImagesCollectionCommand = new RelayCommand(RelabelImagesCollection, () => ImagesCollection != null));

        /// <summary>
        /// The Any check makes an unknown path a no-op. SingleOrDefault throws
        /// InvalidOperationException if two items share the same path.
        /// </summary>
        public void DeleteItem(string itemFileName)
        {
            if (ImagesCollection.Any(i => i.ImageFilePath == itemFileName))
            {
                ImagesCollection.Remove(ImagesCollection.SingleOrDefault(i => i.ImageFilePath == itemFileName));
                RelabelImagesCollection();
            }
        }

        /// <summary>
        /// Each item gets its 1-based position, and only the first NumSupportedImages items stay
        /// enabled. Example: with 12 items and a limit of 10, items 11 and 12 are disabled.
        /// </summary>
        public void RelabelImagesCollection()
        {
            for(var i = 0; i < ImagesCollection.Count(); i++)
            {
                var collectionItem = ImagesCollection[i];
                collectionItem.OrdinalLabel = i + 1;
                collectionItem.IsEnabled = (i < NumSupportedImages);
            }
        }
    }
}
