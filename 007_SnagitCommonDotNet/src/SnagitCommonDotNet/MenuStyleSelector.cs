/*
 * Chooses a menu entry's style from the container's resources: a null item gets the separator
 * style, and any other item gets the dynamic menu item style.
 */
using System.Windows;
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    public class MenuStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item == null)
            {
                return ((FrameworkElement)container).FindResource("SeparatorStyle") as Style;
            }

            return ((FrameworkElement) container).FindResource("DynamicMenuItemStyle") as Style;
        }
    }
}
