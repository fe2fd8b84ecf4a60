/*
 * Lays children out horizontally by time: each child's x position is its attached Time value
 * multiplied by PixelsPerFrame. Measuring sorts the visible children by time and, when overlap is
 * disallowed, caps a child's width at the gap to the next distinct time. Among children sharing a
 * time, it prefers a renaming child, then a timeline-flagged one. Arranging places every child at
 * its offset, raises renaming children above the rest and clips the panel with extra vertical
 * room. Changes to the attached properties mark the parent for remeasure or rearrange, which
 * reruns this layout.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EditorDotNet.Panels {
    public class ParameterPanel : Panel {
        /// <summary>
        /// The clip rectangle set in ArrangeOverride extends this many pixels above and below the
        /// panel, so children can draw that far outside vertically.
        /// </summary>
        public double ClipHeightPadding { get; set; }
        /// <summary>
        /// When false, MeasureOverride limits each child's width so it ends where the next later
        /// time begins.
        /// </summary>
        public bool ChildrenAllowedToOverlap { get; set; }
        /// <summary>
        /// When true, each child is arranged with the panel's full height instead of its own
        /// desired height.
        /// </summary>
        public bool SizeChildrenToAvailableSpace { get; set; }

        public ParameterPanel() {
            ChildrenAllowedToOverlap = true;
            SizeChildrenToAvailableSpace = false;
        }

        public double PixelsPerFrame {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }
        /// <summary>
        /// Scale from frames to pixels, defaulting to 1; for example, Time 30 with PixelsPerFrame
        /// 2.5 places a child at x = 75.
        /// </summary>
        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register(nameof(PixelsPerFrame), typeof(double), typeof(ParameterPanel),
                new FrameworkPropertyMetadata((double)1, FrameworkPropertyMetadataOptions.AffectsMeasure));


        /// <summary>
        /// Frame position of a child, defaulting to 0; changing it remeasures the parent.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.RegisterAttached("Time", typeof(long), typeof(ParameterPanel),
                new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static void SetTime(DependencyObject dependencyObject, long value) {
            dependencyObject.SetValue(TimeProperty, value);
        }

        protected static long GetTime(DependencyObject element) {
            return (long)element.GetValue(TimeProperty);
        }

        /// <summary>
        /// A blocked child is measured with zero available width.
        /// </summary>
        public static readonly DependencyProperty IsBlockedProperty =
            DependencyProperty.RegisterAttached("IsBlocked", typeof(bool), typeof(ParameterPanel),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static void SetIsBlocked(DependencyObject dependencyObject, bool value) {
            dependencyObject.SetValue(IsBlockedProperty, value);
        }

        protected static bool GetIsBlocked(DependencyObject element) {
            return (bool)element.GetValue(IsBlockedProperty);
        }

        /// <summary>
        /// Defaults to true; children set to false are left out of measuring, but ArrangeOverride
        /// still arranges them.
        /// </summary>
        public static readonly DependencyProperty ParameterVisibleProperty =
            DependencyProperty.RegisterAttached("ParameterVisible", typeof(bool), typeof(ParameterPanel),
                new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static void SetParameterVisible(DependencyObject dependencyObject, bool value) {
            dependencyObject.SetValue(ParameterVisibleProperty, value);
        }

        public static bool GetParameterVisible(DependencyObject element) {
            return (bool)element.GetValue(ParameterVisibleProperty);
        }

        /// <summary>
        /// Only marks the parent for arrange, so changing this alone does not rerun
        /// MeasureOverride, which also reads it.
        /// </summary>
        public static readonly DependencyProperty IsTimelineParameterProperty =
            DependencyProperty.RegisterAttached("IsTimelineParameter", typeof(bool), typeof(ParameterPanel),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static void SetIsTimelineParameter(DependencyObject d, bool value) {
            d.SetValue(IsTimelineParameterProperty, value);
        }

        public static bool GetIsTimelineParameter(DependencyObject element) {
            return (bool)element.GetValue(IsTimelineParameterProperty);
        }

        /// <summary>
        /// Drives both the width choice in MeasureOverride and the z-order in ArrangeOverride.
        /// </summary>
        public static readonly DependencyProperty IsRenamingParameterProperty =
            DependencyProperty.RegisterAttached("IsRenamingParameter", typeof(bool), typeof(ParameterPanel),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsParentMeasure | FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static void SetIsRenamingParameter(DependencyObject d, bool value) {
            d.SetValue(IsRenamingParameterProperty, value);
        }

        public static bool GetIsRenamingParameter(DependencyObject element) {
            return (bool)element.GetValue(IsRenamingParameterProperty);
        }

        protected double GetTimePixelOffset(DependencyObject element) {
            return GetTime(element) * PixelsPerFrame;
        }

        protected override Size MeasureOverride(Size availableSize) {
            var desiredSize = new Size(0, 0);
            // Null children are dropped, and the ordering is stable, so children with equal times
            // keep their Children order.
            var visibleChildren = Children.Cast<UIElement>()
                .Where(element => element != null && GetParameterVisible(element))
                .OrderBy(GetTime).ToList();

            for (int i = 0; i < visibleChildren.Count; i++) {
                var child = visibleChildren[i];
                var offset = GetTimePixelOffset(child);
                // Width starts at zero for blocked children and is unbounded otherwise; height is
                // always unbounded.
                var allowedWidth = GetIsBlocked(child) ? new Size(0, double.PositiveInfinity) : new Size(double.PositiveInfinity, double.PositiveInfinity);

                //if subsequent parameters are not allowed to overlap the current during editing, the item's width must not overlap
                if (!ChildrenAllowedToOverlap && visibleChildren.Count > i + 1) {
                    var currentCompareTime = GetTime(child);
                    var nextCompareItem = visibleChildren[i + 1];
                    var nextCompareTime = GetTime(nextCompareItem);

                    var nextCompareOffset = GetTimePixelOffset(nextCompareItem);
                    UIElement searchingParameter = null;
                    int j;
                    // Scans the run of children whose time equals the current one; for times [5,
                    // 5, 8] starting at 0, j ends at 2, the first different time, or at Count if
                    // the run reaches the end.
                    for (j = i; j < visibleChildren.Count && currentCompareTime == nextCompareTime; j++) {
                        var localChild = visibleChildren[j];
                        // Every child in the run is first measured with zero width.
                        localChild.Measure(new Size(0, double.PositiveInfinity));

                        // The last renaming child in the run wins, replacing any timeline child
                        // chosen earlier.
                        if (GetIsRenamingParameter(localChild)) {
                            searchingParameter = localChild;
                        }

                        // A timeline child is taken only if nothing has been selected yet, so the
                        // first one in the run is used.
                        if (GetIsTimelineParameter(localChild) && searchingParameter == null) {
                            searchingParameter = localChild;
                        }

                        if (j + 1 < visibleChildren.Count) {
                            nextCompareTime = GetTime(visibleChildren[j + 1]);
                        }
                    }

                    if (searchingParameter == null) {
                        // With no equal times, a non-renaming child gets the gap to the next
                        // child: offsets 20 and 50 give a width of 30.
                        if (j == i) { //this means no parameters were found to have the same offset
                            if (!GetIsRenamingParameter(child)) {
                                allowedWidth.Width = GetIsBlocked(child) ? 0 : nextCompareOffset - offset;
                            }
                        }
                        else {
                            // If j equals Count, no later time exists and the width stays
                            // unbounded.
                            if (j < visibleChildren.Count) {
                                nextCompareItem = visibleChildren[j];
                                nextCompareOffset = GetTimePixelOffset(nextCompareItem);
                                allowedWidth.Width = GetIsBlocked(child) ? 0 : nextCompareOffset - offset;
                            }
                        }
                    }
                    else {
                        // The selected child replaces the current one for the final measure and
                        // for the height it contributes.
                        child = searchingParameter;

                        //For an unknown reason, the margin modification done for text parameters during editing affects the 
                        //desired size.  Because of this, do not account for the overlap of a renamed parameter if it does
                        //not exist further in the stack.
                        if (!GetIsRenamingParameter(child)) {
                            // A renaming child keeps the width chosen from the current child's
                            // blocked state; only a timeline child is capped here, without regard
                            // to IsBlocked.
                            offset = GetTimePixelOffset(child);

                            if (j < visibleChildren.Count) {
                                nextCompareItem = visibleChildren[j];
                                nextCompareOffset = GetTimePixelOffset(nextCompareItem);
                                allowedWidth.Width = nextCompareOffset - offset;
                            }
                        }
                    }
                }

                child.Measure(allowedWidth);
                // The desired width is the largest start offset, not counting the children's own
                // widths.
                desiredSize.Width = Math.Max(desiredSize.Width, offset);
                desiredSize.Height = Math.Max(desiredSize.Height, child.DesiredSize.Height);
            }

            return desiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize) {
            foreach (UIElement child in Children) {
                // All children are arranged here, including those hidden by ParameterVisible.
                var offset = GetTimePixelOffset(child);

                if (SizeChildrenToAvailableSpace) {
                    child.Arrange(new Rect(offset, 0, child.DesiredSize.Width, finalSize.Height));
                }
                else {
                    child.Arrange(new Rect(offset, 0, child.DesiredSize.Width, child.DesiredSize.Height));
                }

                // Renaming children get z-index 1 so they draw above neighbours they may overlap.
                SetZIndex(child, GetIsRenamingParameter(child) ? 1 : 0);
            }

            // With a height of 40 and ClipHeightPadding of 5, the clip spans y = -5 to 45.
            Clip = new RectangleGeometry(new Rect(0, -ClipHeightPadding, finalSize.Width, finalSize.Height + ClipHeightPadding * 2));
            return finalSize;
        }
    }
}
