using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SnagitCommonDotNet.EnhancedTooltip
{
    /// <summary>Which side of its control an enhanced tooltip opens on.</summary>
    public enum ControlOrientation
    {
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>
    /// Enhanced tooltips: a short illustrated page (HTML content shipped beside the program under
    /// EnhancedTooltips/&lt;name&gt;/index.html) shown beside a control while the mouse is over it.
    /// </summary>
    public static class EnhancedTooltipLoader
    {
        /// <summary>The content page of the tooltip <paramref name="name"/> (in <paramref name="culture"/>'s folder when given).</summary>
        public static Uri BuildContentUri(string name, string culture)
        {
            var root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
            var folder = string.IsNullOrEmpty(culture) ? Path.Combine(root, "EnhancedTooltips") : Path.Combine(root, culture, "EnhancedTooltips");
            return new Uri(Path.Combine(folder, name, "index.html"));
        }

        /// <summary>Shows the page <paramref name="contentUri"/> in a popup beside <paramref name="control"/> while the mouse is over it.</summary>
        public static void AddToControl(FrameworkElement control, ControlOrientation orientation, Uri contentUri, FrameworkElement owner, double offsetX, double offsetY)
        {
            var popup = new Popup
            {
                PlacementTarget = control,
                Placement = orientation == ControlOrientation.Left ? PlacementMode.Left
                    : orientation == ControlOrientation.Right ? PlacementMode.Right
                    : orientation == ControlOrientation.Top ? PlacementMode.Top : PlacementMode.Bottom,
                HorizontalOffset = offsetX,
                VerticalOffset = offsetY,
                AllowsTransparency = true,
                StaysOpen = true
            };

            control.MouseEnter += (s, e) =>
            {
                if (popup.Child == null && File.Exists(contentUri.LocalPath))
                {
                    var browser = new WebBrowser { Width = 220, Height = 220 };
                    browser.Navigate(contentUri);
                    popup.Child = browser;
                }

                popup.IsOpen = popup.Child != null;
            };
            control.MouseLeave += (s, e) => popup.IsOpen = false;
            if (owner != null)
            {
                owner.Unloaded += (s, e) => popup.IsOpen = false;
            }
        }
    }
}
