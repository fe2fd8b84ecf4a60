using System;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Selection.UI
{
    /// <summary>What every selection state shows: the pointer, the screen under it and the user's toggles.</summary>
    public class SelectionCommonViewModel : ViewModelBase
    {
        private RectangleViewModel _selectionScreenRect = new RectangleViewModel();
        private Point _selectionPoint;
        private bool _isRegionSelectionAllowed = true;
        private bool _isGuidelinesEnabled;

        /// <summary>The monitor under the pointer, in window coordinates.</summary>
        public RectangleViewModel SelectionScreenRect
        {
            get => _selectionScreenRect;
            set => SetProperty(ref _selectionScreenRect, value);
        }

        /// <summary>The pointer, in window coordinates.</summary>
        public Point SelectionPoint
        {
            get => _selectionPoint;
            set => SetProperty(ref _selectionPoint, value);
        }

        public bool IsRegionSelectionAllowed
        {
            get => _isRegionSelectionAllowed;
            set => SetProperty(ref _isRegionSelectionAllowed, value);
        }

        public bool IsGuidelinesEnabled
        {
            get => _isGuidelinesEnabled;
            set => SetProperty(ref _isGuidelinesEnabled, value);
        }
    }

    /// <summary>The view model of one selection state: the selection window's DataContext.</summary>
    public abstract class SelectionStateViewModel : ViewModelBase
    {
        private SelectionCommonViewModel _common;

        public SelectionCommonViewModel Common
        {
            get => _common;
            set => SetProperty(ref _common, value);
        }
    }

    /// <summary>A state that shows an area: in window coordinates and in screen pixels.</summary>
    public abstract class SelectionAreaStateViewModel : SelectionStateViewModel
    {
        private RectangleViewModel _selectionArea;
        private RectangleViewModel _selectionAreaInPixels;

        protected SelectionAreaStateViewModel(Rect initialArea)
        {
            _selectionArea = new RectangleViewModel(initialArea);
            _selectionAreaInPixels = new RectangleViewModel(initialArea);
        }

        /// <summary>The area (the highlighted one, or the dragged region), in window coordinates.</summary>
        public RectangleViewModel SelectionArea
        {
            get => _selectionArea;
            set => SetProperty(ref _selectionArea, value);
        }

        /// <summary>The area, in screen pixels (a region's size is shown to the user).</summary>
        public RectangleViewModel SelectionAreaInPixels
        {
            get => _selectionAreaInPixels;
            set => SetProperty(ref _selectionAreaInPixels, value);
        }
    }

    /// <summary>Auto-detect: highlights the window (or screen) under the pointer.</summary>
    public class SelectionAutodetectRegionViewModel : SelectionAreaStateViewModel
    {
        private bool _enableFullscreenControls;
        private IntPtr _selectionWindowHandle;

        public SelectionAutodetectRegionViewModel()
            : base(Rect.Empty)
        {
        }

        public bool EnableFullscreenControls
        {
            get => _enableFullscreenControls;
            set => SetProperty(ref _enableFullscreenControls, value);
        }

        /// <summary>The highlighted window (zero for the desktop or a screen).</summary>
        public IntPtr SelectionWindowHandle
        {
            get => _selectionWindowHandle;
            set => SetProperty(ref _selectionWindowHandle, value);
        }

        public SelectionScrollingViewModel Scrolling { get; } = new SelectionScrollingViewModel();

        public ICommand UpdateSelectionAreaForWindowAtPointCommand { get; set; }
        public ICommand UpdateSelectionAreaForScreenCommand { get; set; }
        public ICommand EnterDraggingRegionSelectionCommand { get; set; }
        public ICommand FinishSelectWindowCommand { get; set; }
        public ICommand CancelSelectionCommand { get; set; }
    }

    /// <summary>The scrolling-capture arrows shown on a highlighted window that scrolls.</summary>
    public class SelectionScrollingViewModel : ViewModelBase
    {
        private bool _isAllowed;
        private ScrollDirections _scrollable;
        private ScrollDirections _highlightingScrollDirections;

        public bool IsAllowed
        {
            get => _isAllowed;
            set => SetProperty(ref _isAllowed, value);
        }

        /// <summary>The directions the highlighted window scrolls in.</summary>
        public ScrollDirections Scrollable
        {
            get => _scrollable;
            set
            {
                if (SetProperty(ref _scrollable, value))
                    OnPropertyChanged(nameof(BestAvailableScrollDirection));
            }
        }

        /// <summary>The arrow under the pointer.</summary>
        public ScrollDirections HighlightingScrollDirections
        {
            get => _highlightingScrollDirections;
            set => SetProperty(ref _highlightingScrollDirections, value);
        }

        /// <summary>Vertical when the window scrolls that way (pages mostly do), else horizontal, else none.</summary>
        public ScrollDirections BestAvailableScrollDirection =>
            Scrollable.HasFlag(ScrollDirections.Vertical) ? ScrollDirections.Vertical
            : Scrollable.HasFlag(ScrollDirections.Horizontal) ? ScrollDirections.Horizontal
            : ScrollDirections.None;

        public ICommand ScrollCommand { get; set; }
        public ICommand UpdateHighlightingScrollDirectionCommand { get; set; }
    }

    /// <summary>Dragging: the region between the anchor and the pointer, with aspect lock and guidelines.</summary>
    public class SelectionDraggingRegionViewModel : SelectionAreaStateViewModel
    {
        private Point _selectionAnchorPoint;
        private AspectRatio _regionLockingAspectRatio;

        public SelectionDraggingRegionViewModel()
            : base(new Rect())
        {
        }

        public Point SelectionAnchorPoint
        {
            get => _selectionAnchorPoint;
            set => SetProperty(ref _selectionAnchorPoint, value);
        }

        public AspectRatio RegionLockingAspectRatio
        {
            get => _regionLockingAspectRatio;
            set => SetProperty(ref _regionLockingAspectRatio, value);
        }

        public SelectionGuidelinesViewModel Guidelines { get; } = new SelectionGuidelinesViewModel();

        public ICommand UpdateSelectionAreaCommand { get; set; }
        public ICommand FinishRegionSelectionCommand { get; set; }
        public ICommand CancelRegionSelectionCommand { get; set; }
        public ICommand UpdateRegionLockingAspectRatioCommand { get; set; }
    }

    /// <summary>The guideline resolution nearest the dragged region, and whether the region snapped to it.</summary>
    public class SelectionGuidelinesViewModel : ViewModelBase
    {
        private GuidelineResolution _closestResolution;
        private bool _isLocked;
        private RectangleViewModel _closestResolutionRect = new RectangleViewModel();

        public GuidelineResolution ClosestResolution
        {
            get => _closestResolution;
            set => SetProperty(ref _closestResolution, value);
        }

        public bool IsLocked
        {
            get => _isLocked;
            set => SetProperty(ref _isLocked, value);
        }

        /// <summary>Where the guideline lies, in window coordinates.</summary>
        public RectangleViewModel ClosestResolutionRect
        {
            get => _closestResolutionRect;
            set => SetProperty(ref _closestResolutionRect, value);
        }
    }

    /// <summary>Fixed region: a region of a set size centred on the pointer.</summary>
    public class SelectionFixedRegionViewModel : SelectionStateViewModel
    {
        private RectangleViewModel _selectionArea = new RectangleViewModel();

        public RectangleViewModel SelectionArea
        {
            get => _selectionArea;
            set => SetProperty(ref _selectionArea, value);
        }

        public ICommand UpdateSelectionAreaCommand { get; set; }
        public ICommand FinishRegionSelectionCommand { get; set; }
        public ICommand CancelRegionSelectionCommand { get; set; }
    }

    /// <summary>Freehand, before the drag: waits for the drag to start.</summary>
    public class SelectionFreehandRegionViewModel : SelectionStateViewModel
    {
        public ICommand EnterDraggingRegionSelectionCommand { get; set; }
        public ICommand CancelSelectionCommand { get; set; }
    }
}
