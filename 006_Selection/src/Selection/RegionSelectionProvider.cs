using System;
using System.ComponentModel;
using System.Windows;
using Selection.State;
using Selection.UI;
using WPFCommonControls.ViewModels;

namespace Selection
{
    /// <summary>
    /// Runs a region selection for the host: shows the selection window, moves through the selection
    /// states and ends with SelectionCompleted (the area in screen pixels) or SelectionCanceled.
    /// </summary>
    public class RegionSelectionProvider
    {
        private readonly Func<ISelectionWindow> _createSelectionWindow;
        private ISelectionWindow _selectionWindow;

        public RegionSelectionProvider()
            : this(new WindowFinder(), new ScreenFinder())
        {
        }

        /// <param name="createSelectionWindow">Makes the selection window when a selection starts; by default a <see cref="SelectionWindow"/>.</param>
        public RegionSelectionProvider(IWindowFinder windowFinder, IScreenFinder screenFinder, Func<ISelectionWindow> createSelectionWindow = null)
        {
            WindowFinder = windowFinder ?? throw new ArgumentNullException(nameof(windowFinder));
            ScreenFinder = screenFinder ?? throw new ArgumentNullException(nameof(screenFinder));
            _createSelectionWindow = createSelectionWindow ?? CreateDefaultSelectionWindow;
            CommonViewModel.PropertyChanged += CommonViewModel_PropertyChanged;
        }

        public event EventHandler<SelectionEventArgs> SelectionCompleted;

        public event EventHandler SelectionCanceled;

        public SelectionCommonViewModel CommonViewModel { get; } = new SelectionCommonViewModel();

        public SelectionWindowSettings SelectionWindowSettings { get; set; } = new SelectionWindowSettings();

        public IWindowFinder WindowFinder { get; }

        public IScreenFinder ScreenFinder { get; }

        /// <summary>The virtual screen's size in the selection window's units, the units the states' areas are in.</summary>
        public Size VirtualScreenSize => SelectionWindow.ScreenToWindow(new Size(ScreenFinder.VirtualScreenWidth, ScreenFinder.VirtualScreenHeight));

        /// <summary>Optional: detects scrolling windows; without it there is no scrolling selection.</summary>
        public IScrollDetector ScrollDetector { get; set; }

        /// <summary>Optional: finds objects inside windows; without it whole windows are highlighted.</summary>
        public IObjectFinder ObjectFinder { get; set; }

        /// <summary>The window of the running selection, made when first asked for.</summary>
        public ISelectionWindow SelectionWindow => _selectionWindow ?? (_selectionWindow = _createSelectionWindow());

        public SelectionState CurrentState { get; private set; }

        public bool IsSelecting => CurrentState != null;

        /// <summary>Starts by highlighting the window under the pointer; a drag starts a region.</summary>
        public void StartSelection()
        {
            Start(() => new SelectionAutodetectRegionState(this));
        }

        /// <summary>Starts a region of a set size (pixels) that follows the pointer.</summary>
        public void StartFixedRegionSelection(Size fixedRegionSizeInPixels)
        {
            Start(() => new SelectionFixedRegionState(this, SelectionWindow.ScreenToWindow(fixedRegionSizeInPixels)));
        }

        /// <summary>Starts a freehand outline.</summary>
        public void StartFreehandSelection()
        {
            Start(() => new SelectionFreehandRegionState(this));
        }

        public void ChangeState(SelectionState newState)
        {
            CurrentState?.LeaveState();
            CurrentState = newState;
            CurrentState?.EnterState();
        }

        public void OnSelectionCompleted(SelectionEventArgs e)
        {
            EndSelection();
            SelectionCompleted?.Invoke(this, e);
        }

        public void OnSelectionCanceled()
        {
            EndSelection();
            SelectionCanceled?.Invoke(this, EventArgs.Empty);
        }

        private void Start(Func<SelectionState> firstState)
        {
            if (IsSelecting)
                throw new InvalidOperationException("A selection is already running.");

            // The windows are listed before the selection window covers them.
            WindowFinder.Refresh();
            CommonViewModel.IsRegionSelectionAllowed = SelectionWindowSettings.IsRegionSelectionAllowed;
            UpdateSelectionScreenRect();
            ChangeState(firstState());
        }

        private void EndSelection()
        {
            ChangeState(null);
            _selectionWindow?.Close();
            _selectionWindow = null;
        }

        private void CommonViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectionCommonViewModel.SelectionPoint) && _selectionWindow != null)
                UpdateSelectionScreenRect();
        }

        // The monitor under the pointer, for the full-screen controls.
        private void UpdateSelectionScreenRect()
        {
            Point screenPoint = SelectionWindow.WindowToScreen(CommonViewModel.SelectionPoint);
            Rect screenRect = SelectionWindow.ScreenToWindow(ScreenFinder.GetScreenRectFromPoint(screenPoint));
            CommonViewModel.SelectionScreenRect = new RectangleViewModel(screenRect);
        }

        private static ISelectionWindow CreateDefaultSelectionWindow()
        {
            return new SelectionWindow();
        }
    }
}
