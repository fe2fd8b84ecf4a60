// Part of the stand-in for the maker's WPFCommonControls (library not available): the base of the pickers, which
// have no templates: each builds its one visual child in code and hands it to HostChild, which lays it out.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFCommonControls
{
    public abstract class CodeBuiltControl : Control
    {
        private FrameworkElement _child;

        protected override int VisualChildrenCount => _child == null ? 0 : 1;

        protected void HostChild(FrameworkElement child)
        {
            _child = child;
            AddVisualChild(child);
        }

        protected override Visual GetVisualChild(int index) => _child;

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _child.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
