/*
 * Attached to a Popup, this behaviour centres the popup horizontally across CanvasSize and places
 * it just above its placement target. It recomputes the offsets whenever CanvasSize changes or the
 * popup's child finishes a layout pass. Centring applies only with Relative placement. Once the
 * user drags a footer popup by the Thumb inside its child panel, centring stops until the popup
 * next opens or closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EditorDotNet.BottomPanel.Footer;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.Capture;

/// <summary>
/// Custom attached behavior for centering a post-capture popup horizontally over the captured image.
/// </summary>
internal class CenterPostCapturePopupOnCanvasBehavior : Behavior<Popup>
{
    /// <summary>
    /// Static callback from the dependency property metadata; the sender is the behaviour instance
    /// whose CanvasSize changed.
    /// </summary>
    private static void OnCanvasSizeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) =>
        (sender as CenterPostCapturePopupOnCanvasBehavior)?.UpdatePosition();

    private FrameworkElement? _childElement;

    /// <summary>
    /// A placeholder popup keeps the field non-null before OnAttached replaces it with the real
    /// one.
    /// </summary>
    private Popup _associatedPopup = new Popup();
    private bool _popupManuallyMoved;

    public Size CanvasSize
    {
        get => (Size) GetValue(CanvasSizeProperty);
        set => SetValue(CanvasSizeProperty, value);
    }

    protected override void OnAttached()
    {
        _associatedPopup = AssociatedObject ?? new Popup();

        _associatedPopup.Loaded += OnPopupLoaded;
        _associatedPopup.Unloaded += OnPopupUnloaded;
        // Both opening and closing clear the dragged flag, so a reopened popup is centred again.
        _associatedPopup.Opened += ResetMovedState;
        _associatedPopup.Closed += ResetMovedState;
    }

    private void OnPopupLoaded(object sender, RoutedEventArgs e)
    {
        // The child is read when the popup loads; if it is not a FrameworkElement, neither layout
        // tracking nor drag detection is wired up.
        _childElement = _associatedPopup.Child as FrameworkElement;
        if (_childElement == null)
        {
            return;
        }

        _childElement.LayoutUpdated += OnChildLayoutUpdated;
        var thumb = GetPopupThumb();
        if (thumb != null)
        {
            thumb.DragCompleted += ThumbDragCompleted;
        }
    }

    private void OnPopupUnloaded(object sender, RoutedEventArgs e)
    {
        var thumb = GetPopupThumb();
        if (thumb != null)
        {
            thumb.DragCompleted -= ThumbDragCompleted;
        }
    }

    /// <summary>
    /// LayoutUpdated fires often, and UpdatePosition's guards make most of these calls return
    /// early.
    /// </summary>
    private void OnChildLayoutUpdated(object sender, EventArgs e)
    {
        UpdatePosition();
    }

    protected override void OnDetaching()
    {
        _associatedPopup.Loaded -= OnPopupLoaded;
        _associatedPopup.Unloaded -= OnPopupUnloaded;
        if (_childElement != null)
        {
            _childElement.LayoutUpdated -= OnChildLayoutUpdated;
        }
    }

    public static readonly DependencyProperty CanvasSizeProperty =
        DependencyProperty.Register(
            nameof(CanvasSize),
            typeof(Size),
            typeof(CenterPostCapturePopupOnCanvasBehavior),
            new PropertyMetadata(Size.Empty, OnCanvasSizeChanged)
        );

    private void UpdatePosition()
    {
        if (_associatedPopup.Placement != PlacementMode.Relative)
        {
            return;
        }

        // Size.Empty has infinite negative dimensions, and a zero-sized canvas gives nothing to
        // centre on.
        if (CanvasSize.IsEmpty || CanvasSize.Width == 0 || CanvasSize.Height == 0)
        {
            return;
        }

        if (_childElement == null)
        {
            return;
        }

        if (double.IsNaN(_childElement.ActualWidth) || double.IsNaN(_childElement.ActualHeight))
        {
            return;
        }

        if (_popupManuallyMoved)
        {
            return;
        }

        // For example, with a canvas 800 wide and a child 300 wide by 40 high, the offsets are 250
        // horizontally and -46 vertically, which puts the popup's bottom 6 units above the
        // target's top.
        _associatedPopup.HorizontalOffset = (CanvasSize.Width - _childElement.ActualWidth) / 2;
        _associatedPopup.VerticalOffset = -_childElement.ActualHeight - 6;
    }

    private Thumb? GetPopupThumb()
    {
        // the thumb ui is wrapped in a grid
        if (!(_associatedPopup.Child is Panel panel))
        {
            return null;
        }

        // Only the panel's direct children are searched, and the first Thumb found is used.
        foreach (var child in panel.Children)
        {
            if (child is Thumb thumb)
            {
                return thumb;
            }
        }

        return null;
    }

    private void ResetMovedState(object? sender, EventArgs e)
    {
        _popupManuallyMoved = false;
    }

    private void ThumbDragCompleted(object? sender, DragCompletedEventArgs e)
    {
        // A drag pins the popup in place only when the popup's DataContext is a FooterViewModel.
        if (WasDragged(e) && _associatedPopup.DataContext is FooterViewModel)
        {
            _popupManuallyMoved = true;
        }
    }

    private static bool WasDragged(DragCompletedEventArgs? e)
    {
        const double minimumMovement = 0.045; // need .045 or platform math loses precision.

        if (e == null)
        {
            return false;
        }

        var wasHorizontallyMoved = Math.Abs(e.HorizontalChange) > minimumMovement;
        var wasVerticallyMoved = Math.Abs(e.VerticalChange) > minimumMovement;
        // Both axes must move past the threshold. A drag of 20 horizontally and 0 vertically does
        // not count as moved.
        return wasHorizontallyMoved && wasVerticallyMoved;
    }
}
