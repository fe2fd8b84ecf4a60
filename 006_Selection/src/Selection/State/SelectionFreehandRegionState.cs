/*
 * Waits for a freehand drag to start: it binds and shows the selection window, and when the drag
 * threshold is crossed it switches to SelectionFreehandDraggingRegionState with the points
 * gathered so far. Cancelling ends the whole selection.
 */
using System.Windows;

using WPFCommonViewModel.Command;

namespace Selection.State
{
    public class SelectionFreehandRegionState : SelectionState
    {
        private readonly Selection.UI.SelectionFreehandRegionViewModel _viewModel;
        public Selection.UI.SelectionFreehandRegionViewModel ViewModel => _viewModel;

        public SelectionFreehandRegionState(RegionSelectionProvider context)
            : base(context)
        {
            _viewModel = new Selection.UI.SelectionFreehandRegionViewModel()
            {
                Common = context.CommonViewModel,
                EnterDraggingRegionSelectionCommand = new RelayCommand<Selection.UI.DragThresholdEventArgs>(EnterDraggingRegionSelection),
                CancelSelectionCommand = new RelayCommand(CancelSelection)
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

        private void EnterDraggingRegionSelection(Selection.UI.DragThresholdEventArgs args)
        {
            // The points already collected before the threshold was crossed are passed on, so the
            // freehand path starts where the drag began.
            Context.ChangeState(new SelectionFreehandDraggingRegionState(Context, args.DragPoints));
        }

        private void CancelSelection()
        {
            Context.OnSelectionCanceled();
        }
    }
}
