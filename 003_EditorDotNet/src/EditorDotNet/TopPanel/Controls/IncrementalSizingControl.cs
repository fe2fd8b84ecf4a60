using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EditorDotNet.TopPanel.Controls
{
    public class IncrementalSizingControl : ContentControl
    {
	    /// <summary>
	    /// Returns if the layout width is maxed out
	    /// </summary>
	    public bool IsMaxWidth
	    {
		    get { return (bool)GetValue(IsMaxWidthProperty); }
		    set { SetValue(IsMaxWidthProperty, value);}
	    }

		// Using a DependencyProperty as the backing store for IsMaxWidth. This enables animation, styling, binding, etc...
		public static readonly DependencyProperty IsMaxWidthProperty = DependencyProperty.Register(
			"IsMaxWidth", typeof(bool), typeof(IncrementalSizingControl), new PropertyMetadata(false));

	    public double Increment
	    {
		    get { return (double) GetValue(IncrementProperty); }
		    set { SetValue(IncrementProperty, value);}
	    }
		// Using a DependencyProperty as the backing store for Increment.  This enables animation, styling, binding, etc...
	    public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
		    "Increment", typeof (double), typeof (IncrementalSizingControl), new PropertyMetadata(1.0));

	    public bool SnapVertical
	    {
		    get { return (bool)GetValue(SnapVerticalProperty); }
		    set { SetValue(SnapVerticalProperty, value); }
	    }
		
		// Using a DependencyProperty as the backing store for SnapVertical. This enables animation, styling, binding, etc...
	    public static readonly DependencyProperty SnapVerticalProperty = DependencyProperty.Register(
		    "SnapVertical", typeof (bool), typeof (IncrementalSizingControl), new PropertyMetadata(false));

	    public bool SnapHorizontal
	    {
		    get { return (bool)GetValue(SnapHorizontalProperty); }
		    set { SetValue(SnapHorizontalProperty, value); }
	    }
		
		// Using a DependencyProperty as the backing store for SnapHorizontal.  This enables animation, styling, binding, etc...
	    public static readonly DependencyProperty SnapHorizontalProperty = DependencyProperty.Register(
		    "SnapHorizontal", typeof (bool), typeof (IncrementalSizingControl), new PropertyMetadata(false));

	    protected override Size MeasureOverride(Size constraint) {
			if(SnapHorizontal && !double.IsInfinity(constraint.Width)) {
				double modWidth = (constraint.Width - MinWidth) % Increment;
				constraint.Width = constraint.Width - modWidth;
			}

			if(SnapVertical && !double.IsInfinity(constraint.Height)) {
				double modHeight = (constraint.Height - MinHeight) % Increment;
				constraint.Height = constraint.Height - modHeight;
			}

			Size childSize = new Size();
			for(int i = 0; i < VisualTreeHelper.GetChildrenCount(this); i++) {
				var child = VisualTreeHelper.GetChild(this, i) as UIElement;
				if(child != null) {
					child.Measure(constraint);
					childSize = child.DesiredSize;
				}
			}

			if(SnapHorizontal) {
				double modWidth = (childSize.Width - MinWidth) % Increment;
				childSize.Width = childSize.Width - modWidth;
			}

			if(SnapVertical) {
				double modHeight = (childSize.Height - MinHeight) % Increment;
				childSize.Height = childSize.Height - modHeight;
			}

			return childSize;
		}

		protected override Size ArrangeOverride(Size finalSize) {
			if(SnapHorizontal) {
				double modWidth = (finalSize.Width - MinWidth) % Increment;
				finalSize.Width = finalSize.Width - modWidth;
			}

			if(SnapVertical) {
				double modHeight = (finalSize.Height - MinHeight) % Increment;
				finalSize.Height = finalSize.Height - modHeight;
			}

			for(int i = 0; i < VisualTreeHelper.GetChildrenCount(this); i++) {
				var child = VisualTreeHelper.GetChild(this, i) as UIElement;
				child?.Arrange(new Rect(new Point(), finalSize));
			}

			IsMaxWidth = finalSize.Width > (MaxWidth - Increment);

			return finalSize;
		}
    }
}
