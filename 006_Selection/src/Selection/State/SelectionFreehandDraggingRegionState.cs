/*
 * Collects the pointer positions of a freehand drag into a growing point list for display. On
 * finish it converts every point to screen coordinates and reports them; cancelling goes back to
 * SelectionFreehandRegionState instead of ending the selection.
 */
using System.Windows;
using System.Windows.Media;
using WPFCommonViewModel.Command;

namespace Selection.State
{
    public class SelectionFreehandDraggingRegionState : SelectionState
    {
        private Selection.UI.SelectionFreehandDraggingRegionViewModel _viewModel;
        public Selection.UI.SelectionFreehandDraggingRegionViewModel ViewModel => _viewModel;

        public SelectionFreehandDraggingRegionState(RegionSelectionProvider context, PointCollection dragPoints)
            : base(context)
        {
            _viewModel = new Selection.UI.SelectionFreehandDraggingRegionViewModel
            {
                Common = context.CommonViewModel,
                SelectionPoints = dragPoints,
                UpdateSelectionAreaCommand = new RelayCommand<Point>(UpdateSelectionArea),
                FinishRegionSelectionCommand = new RelayCommand(FinishRegionSelection),
                CancelRegionSelectionCommand = new RelayCommand(CancelRegionSelection),
            };
        }

        public override void EnterState()
        {
            Context.SelectionWindow.DataContext = _viewModel;
        }

        public override void LeaveState()
        {
        }

        private void UpdateSelectionArea(Point pt)
        {
            // A copy plus the new point is assigned on each move, so SelectionPoints gets a new
            // instance every time and the collection passed to the constructor is left unchanged;
            // each move copies all earlier points.
            PointCollection newPointCollection = new PointCollection(_viewModel.SelectionPoints);
            newPointCollection.Add(pt);
            _viewModel.SelectionPoints = newPointCollection;
        }

        //This method assumes windowPoints is in Window Coords.
        private PointCollection WindowPointsToScreenPoints(PointCollection windowPoints)
        {
            PointCollection returnCollection = new PointCollection();
            // Each point is converted separately with the window's point conversion and kept in
            // the original order.
            for (int index = 0; index < windowPoints.Count; index++)
            {
                Point ptInWindow = Context.SelectionWindow.WindowToScreen(windowPoints[index]);
                returnCollection.Add(ptInWindow);
            }
            return returnCollection;
        }

        private void FinishRegionSelection()
        {
            //Have to convert to Screen coordinates, and then use the adjusted list of points
            var screenPoints = WindowPointsToScreenPoints(_viewModel.SelectionPoints);
            Context.OnSelectionCompleted(new SelectionFreehandEventArgs(screenPoints));
        }

        private void CancelRegionSelection()
        {
            Context.ChangeState(new SelectionFreehandRegionState(Context));
        }
    }
}
