/*
 * A WPF timeline control that turns mouse drags into frame values for a playhead and a selection
 * range, and tells listeners through events. A drag-start handler records where the drag began
 * through DragStarted, which anchors a reference mouse point to a frame and subscribes to
 * scrolling in the enclosing ScrollViewer. Each drag-delta handler asks HorizontalOffset how many
 * frames the mouse has moved from that anchor. DragCompleted snaps the playhead, clears the drag
 * flags and unsubscribes. PixelsPerFrame and FramesPerSnap are recomputed when the width or
 * TotalFrames changes, and a converter sizes the playhead from them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;

namespace VideoPlaybackControls
{
  /// <summary>
  ///   Interaction logic for SelectionPlayhead.xaml
  /// </summary>
  public partial class SelectionPlayhead
  {
    /// <summary>
    /// For a Shift-click on the track, which selection edge the clicked frame replaces;
    /// MoveUndefined leaves the selection as it is.
    /// </summary>
    private enum RectShiftDragType
    {
      MoveUndefined = -1,
      MoveStart,
      MoveEnd,
      MoveInternalStart,
      MoveInternalEnd
    }

    /// <summary>
    /// Found at drag start and used only while a drag lasts; DragCompleted removes the scroll
    /// handler again.
    /// </summary>
    private ScrollViewer _parentScrollViewer;
    /// <summary>
    /// Reference mouse point in this control's coordinates, kept over the pixel of
    /// _prevPlayheadPosition; HorizontalOffset and ParentScrollChanged shift it.
    /// </summary>
    private Point _prevMousePosition;
    /// <summary>
    /// Frame value that _prevMousePosition currently stands for.
    /// </summary>
    private double _prevPlayheadPosition;

    public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.Register("IsDragging",
      typeof(bool), typeof(SelectionPlayhead), new PropertyMetadata(false));

    public static readonly DependencyProperty IsDraggingSelectionStartProperty =
      DependencyProperty.Register("IsDraggingSelectionStart", typeof(bool), typeof(SelectionPlayhead),
        new PropertyMetadata(false));

    public static readonly DependencyProperty IsDraggingSelectionEndProperty =
      DependencyProperty.Register("IsDraggingSelectionEnd", typeof(bool), typeof(SelectionPlayhead),
        new PropertyMetadata(false));

    public static readonly DependencyProperty PlayheadFrameProperty = DependencyProperty.Register("PlayheadFrame",
      typeof(double), typeof(SelectionPlayhead), new PropertyMetadata(0.0, OnPlayheadFrameChanged));

    public static readonly DependencyProperty SelectionStartProperty = DependencyProperty.Register("SelectionStart",
      typeof(double), typeof(SelectionPlayhead), new PropertyMetadata(0.0));

    public static readonly DependencyProperty SelectionEndProperty =
      DependencyProperty.Register("SelectionEnd", typeof(double), typeof(SelectionPlayhead), new PropertyMetadata(0.0));

    public static readonly DependencyProperty IsPlayheadSnappedToStartProperty = DependencyProperty.Register(
      "IsPlayheadSnappedToStart", typeof(bool), typeof(SelectionPlayhead), new PropertyMetadata(true));

    public static readonly DependencyProperty PixelsPerFrameProperty = DependencyProperty.Register(
      "PixelsPerFrame", typeof(double), typeof(SelectionPlayhead), new PropertyMetadata(1.0));

    public static readonly DependencyProperty TotalFramesProperty = DependencyProperty.Register("TotalFrames",
      typeof(double), typeof(SelectionPlayhead), new PropertyMetadata(1.0, OnTotalFramesPropertyChanged));

    public static readonly DependencyProperty CutTicksProperty = DependencyProperty.Register(
      "CutTicks", typeof(DoubleCollection), typeof(SelectionPlayhead),
      new PropertyMetadata(new DoubleCollection(), null));

    /// <summary>
    /// Fraction of TotalFrames used as the snap distance; with 1000 frames the playhead snaps
    /// within 25 frames of a selection edge.
    /// </summary>
    public const double FramesPerSnapRatio = 0.025;

    public SelectionPlayhead()
    {
      InitializeComponent();
      SizeChanged += SelectionPlayhead_SizeChanged;
    }

    private void SelectionPlayhead_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      if (e.WidthChanged)
        UpdatePixelsPerFrame();
    }

    private void UpdatePixelsPerFrame()
    {
      // These 12 pixels of the track are left out of the frame scale.
      double borderWidth = 12;
      // For example, a 1012 px track over 500 frames gives (1012 - 12) / 500 = 2 px per frame.
      PixelsPerFrame = (Track.ActualWidth - borderWidth) / TotalFrames;
      FramesPerSnap = FramesPerSnapRatio * TotalFrames;
    }

    /// <summary>
    /// Forces every thumb to remeasure, so a DPI change is picked up on the next layout pass.
    /// </summary>
    public void UpdateDpi()
    {
      SelectionStartThumb.InvalidateMeasure();
      SelectionEndThumb.InvalidateMeasure();
      SelectionStartHighlightThumb.InvalidateMeasure();
      SelectionEndHighlightThumb.InvalidateMeasure();
      PlayheadThumb.InvalidateMeasure();
    }

    public bool IsDragging
    {
      get => (bool)GetValue(IsDraggingProperty);
      private set => SetValue(IsDraggingProperty, value);
    }

    public bool IsDraggingSelectionStart
    {
      get => (bool)GetValue(IsDraggingSelectionStartProperty);
      set => SetValue(IsDraggingSelectionStartProperty, value);
    }

    public bool IsDraggingSelectionEnd
    {
      get => (bool)GetValue(IsDraggingSelectionEndProperty);
      set => SetValue(IsDraggingSelectionEndProperty, value);
    }

    public double PlayheadFrame
    {
      get => (double)GetValue(PlayheadFrameProperty);
      set => SetValue(PlayheadFrameProperty, value);
    }

    private static void OnPlayheadFrameChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      var self = (SelectionPlayhead)sender;
    }

    public double SelectionStart
    {
      get => (double)GetValue(SelectionStartProperty);
      set => SetValue(SelectionStartProperty, value);
    }

    public double SelectionEnd
    {
      get => (double)GetValue(SelectionEndProperty);
      set => SetValue(SelectionEndProperty, value);
    }

    public double PixelsPerFrame
    {
      get => (double)GetValue(PixelsPerFrameProperty);
      set => SetValue(PixelsPerFrameProperty, value);
    }

    /// <summary>
    /// Plain CLR property, so it can't be bound; it is set only by UpdatePixelsPerFrame.
    /// </summary>
    public double FramesPerSnap { get; set; }

    public DoubleCollection CutTicks
    {
      get => (DoubleCollection)GetValue(CutTicksProperty);
      set => SetValue(CutTicksProperty, value);
    }

    public UIElement GetPlayheadThumb => PlayheadThumb;

    public double TotalFrames
    {
      get => (double)GetValue(TotalFramesProperty);
      set => SetValue(TotalFramesProperty, value);
    }

    private static void OnTotalFramesPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      var self = (SelectionPlayhead)sender;
      self.OnTotalFramesPropertyChanged();
    }

    private void OnTotalFramesPropertyChanged()
    {
      UpdatePixelsPerFrame();
    }

    public event EventHandler<DragStartedEventArgs> CutFrameDragStarted;

    public event EventHandler<DragCompletedEventArgs> CutFrameDragCompleted;

    public event EventHandler<DragCompletedEventArgs> PlayheadDragCompleted;

    public event EventHandler<DragDeltaEventArgs> SliderDragging;

    public event EventHandler<MouseButtonEventArgs> SliderDoubleClick;

    /// <summary>
    /// SliderDragging carries zero deltas, so listeners get only a notice and must read
    /// PlayheadFrame for the new value.
    /// </summary>
    private void DragPlayheadTo(double frame)
    {
      PlayheadFrame = frame;

      if (SliderDragging != null)
        SliderDragging(this, new DragDeltaEventArgs(0, 0));
    }

    /// <summary>
    /// If the tracked value has moved since the last call, the reference point is first slid by the
    /// same number of frames in pixels, so it sits over the current value again; the result is the
    /// number of frames between the mouse and that point. Example: 2 px per frame, reference X 100
    /// at frame 10, value now 13, so X becomes 106; with the mouse at 110 this returns 2, and the
    /// caller moves the value to 15.
    /// </summary>
    private double HorizontalOffset(double time)
    {
      if (time != _prevPlayheadPosition)
      {
        _prevMousePosition.X += (time - _prevPlayheadPosition) * PixelsPerFrame;
        _prevPlayheadPosition = time;
      }

      return Convert.ToDouble((this.GetRelativeMousePosition().X - _prevMousePosition.X) / PixelsPerFrame);
    }

    /// <summary>
    /// A press on the track jumps the playhead to the pressed frame; with Shift held it also moves
    /// one selection edge there.
    /// </summary>
    private void PartHitRectDragStarted(object sender, DragStartedEventArgs e)
    {
      // Captured before the playhead moves, because the Shift logic compares against the old
      // playhead and restores the old edges.
      var tempPlayheadFrame = PlayheadFrame;
      var tempSelectionStart = SelectionStart;
      var tempSelectionEnd = SelectionEnd;
      // Pixel offset to a whole frame, clamped at 0; at 2 px per frame, 151 px gives 75.5, which
      // Math.Round takes to 76.
      var newPlayheadFrame = Math.Max(0, Math.Round(e.HorizontalOffset / PixelsPerFrame));
      DragStarted(PlayheadFrame);
      DragPlayheadTo(newPlayheadFrame);
      // Re-anchors the reference to the new frame, overriding what DragStarted set, so later
      // deltas count from where the press landed; the scroll handler DragStarted attached stays.
      _prevMousePosition = this.GetRelativeMousePosition();
      _prevPlayheadPosition = PlayheadFrame;

      if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0) // key press start
      {
        var dragType = RectShiftDragType.MoveUndefined;
        // Strictly inside the selection the nearer edge moves, and a tie goes to the end: start
        // 10, end 30, press 18 gives 8 against 12, so the start becomes 18. Outside it, the
        // direction from the old playhead, not from the selection, picks the edge, and a press on
        // the old playhead's frame changes nothing.
        if (newPlayheadFrame > SelectionStart && newPlayheadFrame < SelectionEnd)
        {
          var toStart = newPlayheadFrame - SelectionStart;
          var toEnd = SelectionEnd - newPlayheadFrame;
          dragType = toStart < toEnd ? RectShiftDragType.MoveInternalStart : RectShiftDragType.MoveInternalEnd;
        }
        else if (newPlayheadFrame > tempPlayheadFrame)
        {
          dragType = RectShiftDragType.MoveEnd;
        }
        else if (newPlayheadFrame < tempPlayheadFrame)
        {
          dragType = RectShiftDragType.MoveStart;
        }

        switch (dragType)
        {
          case RectShiftDragType.MoveStart:
            SelectionEnd = tempSelectionEnd;
            SelectionStart = newPlayheadFrame;
            break;
          case RectShiftDragType.MoveEnd:
            SelectionStart = tempSelectionStart;
            SelectionEnd = newPlayheadFrame;
            break;
          case RectShiftDragType.MoveInternalStart:
            SelectionStart = newPlayheadFrame;
            SelectionEnd = tempSelectionEnd;
            break;
          case RectShiftDragType.MoveInternalEnd:
            //update start first to not break the drag range if updating the end first
            SelectionStart = tempSelectionStart;
            SelectionEnd = newPlayheadFrame;
            break;
        }
      } // key press end
    }

    private void PartHitDragDelta(object sender, DragDeltaEventArgs e)
    {
      if (!IsDragging)
        IsDragging = true;

      // Only a lower clamp at 0 applies, and the value is not rounded, so the playhead can hold
      // fractional frames.
      DragPlayheadTo(Math.Max(0, PlayheadFrame + HorizontalOffset(PlayheadFrame)));
    }

    /// <summary>
    /// Same movement rule as a drag on the track, applied to the playhead thumb.
    /// </summary>
    private void PlayheadThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
      if (!IsDragging)
        IsDragging = true;

      DragPlayheadTo(Math.Max(0, PlayheadFrame + HorizontalOffset(PlayheadFrame)));
    }

    private void SelectionStartThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
      if (!IsDragging)
        IsDragging = true;

      // Moves the start by the mouse movement in frames; it isn't checked against SelectionEnd
      // here.
      var newSelectionStart = Math.Max(0, SelectionStart + HorizontalOffset(SelectionStart));
      SelectionStart = newSelectionStart;

      if (SliderDragging != null)
        SliderDragging(this, new DragDeltaEventArgs(0, 0));
    }

    private void SelectionEndThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
      if (!IsDragging)
        IsDragging = true;

      // Moves the end the same way as the start thumb does, clamped only at 0.
      double newSelectionEnd = Math.Max(0, SelectionEnd + HorizontalOffset(SelectionEnd));
      SelectionEnd = newSelectionEnd;

      if (SliderDragging != null)
        SliderDragging(this, new DragDeltaEventArgs(0, 0));
    }

    /// <summary>
    /// Collapses the selection onto its start and moves the playhead there, then passes the
    /// original sender and arguments on.
    /// </summary>
    private void SelectionStartThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      PlayheadFrame = SelectionStart;
      SelectionEnd = SelectionStart;

      if (SliderDoubleClick != null)
        SliderDoubleClick(sender, e);
    }

    private void SelectionEndThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      PlayheadFrame = SelectionEnd;
      SelectionStart = SelectionEnd;

      if (SliderDoubleClick != null)
        SliderDoubleClick(sender, e);
    }

    /// <summary>
    /// Both branches collapse the selection onto the playhead; chained assignment runs right to
    /// left, so the edge moving toward the playhead is set first, and an ordered range stays start
    /// no greater than end after each step.
    /// </summary>
    private void PlayheadThumbMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      if (PlayheadFrame < SelectionStart)
        SelectionEnd = SelectionStart = PlayheadFrame;
      else
        SelectionStart = SelectionEnd = PlayheadFrame;

      if (SliderDoubleClick != null)
        SliderDoubleClick(sender, e);
    }

    /// <summary>
    /// The flag is set before any drag delta so DragCompleted raises CutFrameDragCompleted rather
    /// than PlayheadDragCompleted; the highlight thumb shown here is hidden again there.
    /// </summary>
    private void SelectionStartDragStarted(object sender, DragStartedEventArgs e)
    {
      if (!IsDraggingSelectionStart)
        IsDraggingSelectionStart = true;

      DragStarted(SelectionStart);
      SelectionStartHighlightThumb.Visibility = Visibility.Visible;

      if (CutFrameDragStarted != null)
        CutFrameDragStarted(sender, e);
    }

    private void SelectionEndDragStarted(object sender, DragStartedEventArgs e)
    {
      if (!IsDraggingSelectionEnd)
        IsDraggingSelectionEnd = true;

      DragStarted(SelectionEnd);
      SelectionEndHighlightThumb.Visibility = Visibility.Visible;

      if (CutFrameDragStarted != null)
        CutFrameDragStarted(sender, e);
    }

    private void PlayheadDragStarted(object sender, DragStartedEventArgs e)
    {
      // Shift at the start of a playhead drag first collapses the selection onto the playhead.
      if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
        CollapsePlayhead();

      DragStarted(PlayheadFrame);
    }

    private void CollapsePlayhead()
    {
      SelectionStart = PlayheadFrame;
      SelectionEnd = PlayheadFrame;
    }

    /// <summary>
    /// The last AddHandler argument is true, so scroll changes arrive even when another element
    /// marked them handled.
    /// </summary>
    private void DragStarted(double frame)
    {
      _prevMousePosition = this.GetRelativeMousePosition();
      _prevPlayheadPosition = frame;
      _parentScrollViewer = this.FindVisualAncestor<ScrollViewer>();
      if (_parentScrollViewer != null)
        _parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged), true);
    }

    private void DragCompleted(object sender, DragCompletedEventArgs e)
    {
      // Either selection flag means a selection edge was dragged; otherwise the drag is reported
      // as a playhead drag.
      if (IsDraggingSelectionStart || IsDraggingSelectionEnd)
      {
        if (CutFrameDragCompleted != null)
          CutFrameDragCompleted(sender, e);

        SelectionEndHighlightThumb.Visibility = Visibility.Collapsed;
        SelectionStartHighlightThumb.Visibility = Visibility.Collapsed;
      }
      else
      {
        if (PlayheadDragCompleted != null)
          PlayheadDragCompleted(sender, e);
      }

      // snap playhead to closest cutpoint
      if (PlayheadFrame != SelectionStart &&
          Math.Abs(PlayheadFrame - SelectionStart) <= FramesPerSnap &&
          PlayheadFrame != SelectionEnd)
      {
        PlayheadFrame = SelectionStart;
      }
      else if (PlayheadFrame != SelectionEnd &&
               Math.Abs(PlayheadFrame - SelectionEnd) <= FramesPerSnap &&
               PlayheadFrame != SelectionStart)
      {
        PlayheadFrame = SelectionEnd;
      }

      // Flags are cleared only after the events fire, so handlers can still read which drag ended.
      IsDragging = false;
      IsDraggingSelectionStart = false;
      IsDraggingSelectionEnd = false;
      if (_parentScrollViewer != null)
        _parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged));
    }

    private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
    {
      // Scrolling moves the content under a still mouse; shifting the reference by the same amount
      // keeps it over the same frame. For example, scrolling 30 px to the right moves it 30 px to
      // the left.
      _prevMousePosition.X -= e.HorizontalChange;
    }
  }

  /// <summary>
  /// Playhead width in pixels: the first value times the second plus a 5 px base, so 1 frame at 2
  /// px per frame gives 7.
  /// </summary>
  public class PlayheadWidth : IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (values[0] is double && values[1] is double)
      {
        const double baseSize = 5;
        var thumbSize = (double)values[0];
        var frameWidth = (double)values[1];
        return thumbSize * frameWidth + baseSize;
      }

      // Returned when either input is not a double, for example while a binding has no value yet.
      return 0.0;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      // One-way conversion: a width can't be turned back into its inputs.
      return null;
    }
  }
}
