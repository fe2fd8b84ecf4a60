/*
 * A Border that clips its child to the border's rounded outline before each render, so the child's
 * corners don't stick out past the border.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EditorDotNet.TopPanel.Controls
{
  internal sealed class ClippingBorder : Border
  {
    private object _oldClip;
    protected override void OnRender(DrawingContext dc)
    {
      OnApplyChildClip();
      base.OnRender(dc);
    }

    public override UIElement Child 
    { 
      get => base.Child; 
      set
      {
        if (Child != value)
        {
          Child?.SetValue(UIElement.ClipProperty, _oldClip);
          // Remembers the new child's own local Clip so it can be put back when that child is
          // replaced.
          _oldClip = value?.ReadLocalValue(UIElement.ClipProperty);
          base.Child = value;
        }
      }
    }

    private void OnApplyChildClip()
    {
      var child = this.Child;
      if(child != null)
      {
        // Account for border through border including a thick left border
        var childPosition = child.TranslatePoint(new Point(0, 0), this);
        // All corners use the top-left radius minus half the left border thickness: CornerRadius 8
        // with thickness 2 gives 7.
        double radius = Math.Max(0, this.CornerRadius.TopLeft - (this.BorderThickness.Left * 0.5));

        // The rectangle is shifted by the child's offset, so for a child at (2,2) it starts at
        // (-2,-2) and matches the border's full bounds.
        child.Clip = new RectangleGeometry(new Rect(new Point(-childPosition.X, -childPosition.Y), this.RenderSize), radius, radius);
      }
    }
  }
}
