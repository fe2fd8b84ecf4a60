/*
 * Holds the freehand outline drawn so far and three commands that the selection window finds by
 * property name through reflection, so renaming one silently disables update, finish or cancel.
 */
using System.Windows.Input;
using System.Windows.Media;

namespace Selection.UI
{
    /// <summary>Freehand dragging: the outline drawn so far, in window coordinates.</summary>
    public class SelectionFreehandDraggingRegionViewModel : SelectionStateViewModel
    {
        private PointCollection _selectionPoints;

        public PointCollection SelectionPoints
        {
            get => _selectionPoints;
            set => SetProperty(ref _selectionPoints, value);
        }

        public ICommand UpdateSelectionAreaCommand { get; set; }
        public ICommand FinishRegionSelectionCommand { get; set; }
        public ICommand CancelRegionSelectionCommand { get; set; }
    }
}
