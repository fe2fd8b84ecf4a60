/*
 * Moves a rectangle of fixed size so it stays centred on the pointer, keeps it inside the virtual
 * screen, and reports its screen rect when finished; cancelling ends the selection. Until the
 * first pointer update, the initial area uses the pointer position as its top-left corner instead
 * of its centre.
 */
using System.Windows;
using Selection.UI;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.Command;

using Size = System.Windows.Size;

namespace Selection.State
{
    public class SelectionFixedRegionState : SelectionState
    {
        private SelectionFixedRegionViewModel _viewModel;
        /// <summary>
        /// Set once in the constructor; every update rebuilds the rect from this size.
        /// </summary>
        private Size _fixedRegionSize;
        public SelectionFixedRegionViewModel ViewModel => _viewModel;

        public SelectionFixedRegionState(RegionSelectionProvider context, Size fixedRegionSize)
            : base(context)
        {
            _fixedRegionSize = fixedRegionSize;

            _viewModel = new SelectionFixedRegionViewModel
            {
                Common = context.CommonViewModel,
                SelectionArea = new RectangleViewModel(new Rect(Context.CommonViewModel.SelectionPoint, _fixedRegionSize)),
                UpdateSelectionAreaCommand = new RelayCommand<Point>(UpdateSelectionArea),
                FinishRegionSelectionCommand = new RelayCommand(FinishRegionSelection),
                CancelRegionSelectionCommand = new RelayCommand(CancelRegionSelection),
            };
        }

        public override void EnterState()
        {
            Context.SelectionWindow.DataContext = _viewModel;
            Context.SelectionWindow.Show();
        }

        public override void LeaveState()
        {
        }

        private void UpdateSelectionArea(Point pt)
        {
            //Keep the mouse in the MIDDLE of the box
            Point newPoint = new Point(pt.X - (_fixedRegionSize.Width / 2), pt.Y - (_fixedRegionSize.Height / 2));
            Rect rectangularWindowSelectBounds = new Rect(newPoint, _fixedRegionSize);
            
            KeepFixedRegionOnScreen(ref rectangularWindowSelectBounds);
            
            _viewModel.SelectionArea = new RectangleViewModel(rectangularWindowSelectBounds);
        }

        /// <summary>
        /// Right and bottom overflow are corrected first by shifting left or up, then left and top
        /// overflow by clamping to 0, so a region larger than the screen ends up aligned to the
        /// top-left. Example: screen width 1920, region width 400, pointer x 1900 gives X 1700 and
        /// Right 2100, so X becomes 1520.
        /// </summary>
        private void KeepFixedRegionOnScreen(ref Rect rectInWindowCoords)
        {
            if (rectInWindowCoords.Right > Context.VirtualScreenSize.Width)
            {
                rectInWindowCoords.Location = new Point(Context.VirtualScreenSize.Width - rectInWindowCoords.Width, rectInWindowCoords.Y);
            }
            if (rectInWindowCoords.Bottom > Context.VirtualScreenSize.Height)
            {
                rectInWindowCoords.Location = new Point(rectInWindowCoords.X, Context.VirtualScreenSize.Height - rectInWindowCoords.Height);
            }
            if (rectInWindowCoords.Left < 0)
            {
                rectInWindowCoords.Location = new Point(0,rectInWindowCoords.Y);
            }
            if (rectInWindowCoords.Top < 0)
            {
                rectInWindowCoords.Location = new Point(rectInWindowCoords.X, 0);
            }
        }

        private void FinishRegionSelection()
        {
            // The rect is held in window coordinates and converted to screen coordinates only when
            // the selection completes.
            Context.OnSelectionCompleted(new SelectionEventArgs(Context.SelectionWindow.WindowToScreen(_viewModel.SelectionArea.Rect)));
        }

        private void CancelRegionSelection()
        {
            Context.OnSelectionCanceled();
        }
    }
}
