/*
 * Replaces a button's built-in tooltip with a Label inside a Border, both found by name from the
 * button, and places it horizontally by the button's width plus ButtonPosition. Attaching looks up
 * both elements, turns off the standard tooltip and hooks mouse, click and Loaded events. Once
 * loaded, it also listens to the VolumeVm on the parent Grid, so volume changes refresh the text
 * and position. Hover fills and shows the border, leaving clears and hides it, and detaching
 * reverses the hooks.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace VideoPlaybackControls
{
    internal sealed class VideoPlayerTooltipBehavior : Behavior<ButtonBase>
    {
        /// <summary>
        /// Added to the computed left margin, so the tooltip shifts right by this amount from being
        /// centred on the button.
        /// </summary>
        public static readonly DependencyProperty ButtonPositionProperty =
            DependencyProperty.Register(nameof(ButtonPosition), typeof(double), typeof(VideoPlayerTooltipBehavior),
                                                             new PropertyMetadata(0d));

        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register(nameof(VerticalOffset), typeof(double), typeof(VideoPlayerTooltipBehavior),
                                                             new PropertyMetadata(0d));

        public double ButtonPosition
        {
            get { return (double)GetValue(ButtonPositionProperty); }
            set { SetValue(ButtonPositionProperty, value); }
        }

        public double VerticalOffset
        {
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        private Label associatedLabel;
        private Border associatedBorder;

        protected override void OnAttached()
        {
            base.OnAttached();

            // If either lookup fails, nothing is hooked and the standard tooltip stays on.
            // OnDetaching repeats the same check, so it only removes what was added here.
            associatedLabel = AssociatedObject.FindName("CustomToolTip") as Label;
            associatedBorder = AssociatedObject.FindName("CustomTooltipBorder") as Border;

            if (associatedBorder == null || associatedLabel == null)
                return;

            AssociatedObject.MouseEnter += OnMouseEnter;
            AssociatedObject.MouseLeave += OnMouseLeave;
            AssociatedObject.Click += OnMouseClick;
            // Turning off the standard tooltip keeps it from appearing on top of the custom one.
            AssociatedObject.SetValue(ToolTipService.IsEnabledProperty, false);
            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            if (associatedBorder == null || associatedLabel == null)
                return;

            AssociatedObject.MouseEnter -= OnMouseEnter;
            AssociatedObject.MouseLeave -= OnMouseLeave;
            AssociatedObject.Click -= OnMouseClick;
            AssociatedObject.SetValue(ToolTipService.IsEnabledProperty, true);

            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            // The parent must be a Grid for this cast to succeed.
            var volumeVm = (Grid)AssociatedObject.Parent;
            if (volumeVm.DataContext is VolumeVm vm)
            {
                vm.PropertyChanged -= VolumeVm_PropertyChanged;
            }
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            var volumeVm = (Grid)AssociatedObject.Parent;
            if (volumeVm.DataContext is VolumeVm vm)
            {
                vm.PropertyChanged += VolumeVm_PropertyChanged;
            }
        }
        /// <summary>
        /// Only "Volume" is handled. This updates text and margin but never visibility, so a hidden
        /// border stays hidden.
        /// </summary>
        private void VolumeVm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Volume")
            {
                UpdateTooltipTextAndLocation();
            }
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            UpdateTooltipTextAndLocation();
            UpdateTooltipVisibility();
        }

        /// <summary>
        /// Re-reads ToolTip after a click, so the text and width can change while the pointer is
        /// still over the button.
        /// </summary>
        private void OnMouseClick(object sender, RoutedEventArgs e)
        {
            UpdateTooltipTextAndLocation();
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (associatedLabel != null)
                associatedLabel.Content = "";
            if (associatedBorder != null)
            {
                associatedBorder.Visibility = Visibility.Hidden;
                // Resetting the margin means the next placement starts from zero.
                associatedBorder.Margin = new Thickness(0);
            }
        }

        private void UpdateTooltipTextAndLocation()
        {
            if (associatedLabel != null)
            {
                associatedLabel.Content = AssociatedObject.ToolTip;
                // Forces a layout pass so that ActualWidth matches the new text before
                // CalculateTooltipPosition reads it.
                associatedLabel.UpdateLayout();
            }

            if (associatedBorder != null)
                associatedBorder.Margin = new Thickness(CalculateTooltipPosition(), VerticalOffset, 0, 0);
        }

        private void UpdateTooltipVisibility()
        {
            if (associatedBorder != null)
                associatedBorder.Visibility = Visibility.Visible;
        }

        private double CalculateTooltipPosition()
        {
            // Example: a button width of 40, ButtonPosition of 100 and label width of 30 give 20 +
            // 100 - (15 + 2) = 103. The label's centre then sits 2 units left of the button centre
            // plus ButtonPosition.
            return AssociatedObject.ActualWidth / 2 + ButtonPosition - (associatedLabel.ActualWidth / 2.0d + 2);
        }
    }
}
