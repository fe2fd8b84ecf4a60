using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EditorDotNet.TopPanel.Controls
{
	/// <summary>
	/// A basic content control that is expected to hold one control, and
	/// measures with infinite width to enable ellipsing.
	/// </summary>
	/// <remarks>
	/// It's probably possible to make this functionality part of the SideButtonControl
	/// but it becomes more complicated *there* on top of other logic. Maintenance and reuse
	/// favors this as a separate class.
	/// </remarks>
	public class SideButtonContentContainer : ContentControl
    {
	    protected override Size MeasureOverride(Size constraint) {
		    for(int i = 0; i < VisualTreeHelper.GetChildrenCount(this); i++) {
				var child = VisualTreeHelper.GetChild(this, i) as UIElement;
				if(child != null) {
					child.Measure(constraint);
				}
			}
			return new Size();
		}
	}
}
