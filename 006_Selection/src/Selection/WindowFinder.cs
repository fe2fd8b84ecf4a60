using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Drawing;
using System.Windows.Forms;
using TechSmith.Win32;

using Point = System.Windows.Point;
using Size = System.Drawing.Size;
using Rectangle = System.Drawing.Rectangle;

namespace Selection
{
    public class WindowFinder : IWindowFinder
    {
        private readonly List<WindowInfo> _windows; 
        private readonly Stack<WindowInfo> _parentWindows;

        private int MaxWindowDepthToSearch { get; set; } = 2;

        public WindowFinder()
        {
            _windows = new List<WindowInfo>();
            _parentWindows = new Stack<WindowInfo>();
        }

        public void Refresh(int maxWindowDepthToSearch = 2)
        {
            _windows.Clear();
            MaxWindowDepthToSearch = maxWindowDepthToSearch;
            User32.EnumWindowsProc wndProc = EvalWindow;
            User32.EnumWindows(wndProc, IntPtr.Zero);   
        }        

        private string GetClassName(IntPtr window)
        {
            const int maxCharactersInClassName = 255;
            var className = new StringBuilder(maxCharactersInClassName);
            User32.GetClassName(window, className, className.Capacity);
            var retVal = className.ToString();
            return retVal;
        }

        private bool EvalWindow(IntPtr hWnd, IntPtr depth)
        {
            //we want to skip out on the ones we don't care about right away.  Don't look at the children of these since they're probably the same size anyway
            if (User32.IsWindowVisible(hWnd) && !User32.IsIconic(hWnd))
            {
                //Determine if this is a window we're already considering (through the parent/child searching) for capture.
                if (_windows.Any(window => (IntPtr)window.HWnd == hWnd))
                {
                    //When we already have the window in our current list, it means it has been
                    //queried by its child window (child->parent).
                    //In this case, we don't need to evaluate it as separate window detail, since
                    //it has already been evaluated by its child window.
                    //By NOT evaluating the same window, we avoid adding it to the _windows list twice.
                }
                else
                {
                    Rect newRect = FromInteropCompatibleRect(GetWindowBounds(hWnd));
                    
                    if (NativeMethods.IsWindowCloaked(hWnd))
                        return true; //Skip 'ghost' windows of Win10 WinRT/UWP apps
                       
                    if(IsTopLevelMaximizedWindow(hWnd, (int)depth))
                        newRect = GetBoundsOfScreenWorkspace(newRect);

                    newRect = GetWindowBoundsClippedToParentWindow(newRect);

                    WindowInfo parentWindow = _parentWindows.Count > 0 ? _parentWindows.Peek() : null;
                    WindowInfo newWindow = new WindowInfo(newRect, hWnd, GetClassName(hWnd), parentWindow);
                    
                    if ((int)depth < MaxWindowDepthToSearch)
                    {
                        _parentWindows.Push(newWindow);
                        User32.EnumWindowsProc childProc = EvalWindow;
                        User32.EnumChildWindows(hWnd, childProc, depth + 1);
                        _parentWindows.Pop();
                    }                    
                    _windows.Add(newWindow);
                }
            }
            return true;
        }

        private Rect GetWindowBoundsClippedToParentWindow(Rect windowBounds)
        {
            if (_parentWindows.Count > 0)
            {
                Rect parentWindowRect = _parentWindows.Peek().Rect;
                windowBounds.Intersect(parentWindowRect);
            }

            return windowBounds;
        }

        private static Rect GetBoundsOfScreenWorkspace(Rect bounds)
        {
            //A top-level maximized window should be seen as the size of the working area
            //of the screen it is on, not the actual screen size.

            const double halver = 0.5d;
            var testPoint = new System.Drawing.Point((int)(bounds.Left + (bounds.Width*halver)), (int)(bounds.Top + (bounds.Height*halver)));
            Rect foundBounds = Rect.Empty;

            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Bounds.Contains(testPoint))
                {
                    foundBounds = new Rect(screen.WorkingArea.X, screen.WorkingArea.Y, screen.WorkingArea.Width, screen.WorkingArea.Height);
                }
            }

            return foundBounds;
        }

        private static bool IsTopLevelMaximizedWindow(IntPtr hWnd, int depth)
        {
            const int TopLevelWindow = 0;
            return (depth == TopLevelWindow && User32.IsZoomed(hWnd));
        }        

        public static Rect FromInteropCompatibleRect(RECT sourceRect)
        {
            return new Rect(sourceRect.Left, sourceRect.Top, sourceRect.Right - sourceRect.Left, sourceRect.Bottom - sourceRect.Top);
        }

        private static RECT GetWindowBounds(IntPtr hWnd)
        {
            bool gotWindowBounds = false;
            RECT windowBounds = new RECT();

            try
            {
                bool isWindowCompositionEnabled;
                NativeMethods.DwmIsCompositionEnabled(out isWindowCompositionEnabled);
                if (isWindowCompositionEnabled)
                {
                    const uint DWMWA_EXTENDED_FRAME_BOUNDS = 9;
                    gotWindowBounds = SystemCallSucceeded(NativeMethods.DwmGetWindowAttribute(hWnd, DWMWA_EXTENDED_FRAME_BOUNDS, out windowBounds, (uint)Marshal.SizeOf(typeof(RECT))));
                }
            }
            catch (DllNotFoundException)
            {

            }

            if (!gotWindowBounds)
                windowBounds = GetNormalWindowBounds(hWnd);

            return windowBounds;
        }

        private static RECT GetNormalWindowBounds(IntPtr hWnd)
        {
            RECT windowBounds = new RECT();
            User32.GetWindowRect(hWnd, ref windowBounds);
            return windowBounds;
        }

        private static bool SystemCallSucceeded(IntPtr methodResult)
        {
            return methodResult.Equals(IntPtr.Zero);
        }

        public WindowInfo GetWindowAtPoint(Point point)
        {
            foreach (WindowInfo window in _windows)
            {
                if(IsPointInWindow(window, point))
                {
                    WindowInfo windowInfo = null;
                    
                    if(IsPointInTitlebarAreaOfMicrosoftApps(window, point, out windowInfo))
                        return windowInfo;

                    return window;
                }
            }

            var virtualScreenSize = Screen.AllScreens.Select(s=>s.Bounds).Aggregate(Rectangle.Union);
            return new WindowInfo(new Rect(virtualScreenSize.Left, virtualScreenSize.Top, virtualScreenSize.Width, virtualScreenSize.Height), IntPtr.Zero, string.Empty, null);
        }

        private bool IsPointInWindow(WindowInfo window, Point pt)
        {
            if (window.Rect.Contains(pt))
            {
                IntPtr windowRgn = GetWindowRgnInScreenCoords(window.HWnd);

                //A NULL in the region will be considered the same as a valid area. There are scenarios in which we may not get a window region, 
                //for example the desktop icons window has no UI.  If we don't get a region, we have to consider the whole rectangle valid.
                if (windowRgn == IntPtr.Zero)
                    return true;

                bool valid = GDI32.PtInRegion(windowRgn, (int)pt.X, (int)pt.Y);
                GDI32.DeleteObject(windowRgn); //Cleanup
                return valid;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Certain Microsoft applications using the Title bar for ribbon controls and have different clickable behaviors in the
        /// old ribbon menu than they do in the titlebar.  Here we're going to detect the window that the mouse is currently over
        /// and then see if it's in the titlebar.  If this situation is true, the window results will contain
        /// two window info objects - the inner titlebar window and the parent window.  The inner titlebar window will be the first item on the list.
        /// Currently designed to work with the Window classes in WindowClassesWithSpecialTitlebars.  Only currently add classes to
        /// that list after testing to make sure that the title bar functions properly.
        /// </summary>
        /// <param name="windowInfo"></param>
        /// <param name="point"></param>
        /// <param name="entireWindow"></param>
        /// <returns></returns>
        private bool IsPointInTitlebarAreaOfMicrosoftApps(WindowInfo windowInfo, Point point, out WindowInfo entireWindow)
        {
            entireWindow = null;

            WindowInfo topLevelParent = windowInfo.TopLevelParent;

            if (WindowClassesWithSpecialTitlebars.Contains(topLevelParent.ClassName))
            {
                int verticalBorder = User32.GetSystemMetrics(SystemMetric.SM_CYCAPTION); //the height of the caption area
                double distanceFromInnerEdge = point.Y - windowInfo.Rect.Top;
                
                bool match = (distanceFromInnerEdge <= verticalBorder && distanceFromInnerEdge >= 0); //We're in the caption area
                if (match)
                {
                    entireWindow = topLevelParent;
                    return true;
                }
            }
            return false;
        }

        private IntPtr GetWindowRgnInScreenCoords(IntPtr hWnd)
        {
            IntPtr returnRgn = IntPtr.Zero;
            IntPtr windowRgn = GDI32.CreateRectRgn(0, 0, 0, 0);

            RegionType regionType = User32.GetWindowRgn(hWnd, windowRgn);

            //We don't differentiate between NULLREGION and ERROR - we only
            //care if there's a valid region to use.
            if (regionType == RegionType.NULLREGION || regionType == RegionType.ERROR)
            {
                GDI32.DeleteObject(windowRgn);
                return IntPtr.Zero;
            }

            RECT windowRect = new RECT();
            User32.GetWindowRect(hWnd, ref windowRect);

            GDI32.OffsetRgn(windowRgn, windowRect.Left, windowRect.Top);
            returnRgn = windowRgn;

            return returnRgn;
        }

        private static readonly string[] WindowClassesWithSpecialTitlebars = { "OpusApp", "XLMAIN",
                                                                                "PP12FrameClass", "PPTFrameClass",
                                                                                "OMain",                       //Outlook 2013
                                                                                "rctrl_renwnd32",              //Outlook 2013
                                                                                "IEFrame" };
    }
}
