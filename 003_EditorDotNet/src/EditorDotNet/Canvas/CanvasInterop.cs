/*
 * Shows and hides one text tooltip for the canvas, scaled by a DPI factor set through SetDpiScale,
 * which defaults to 1. Each ShowTooltip closes the current tooltip and opens a fresh one.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using MonitorAware.Models;

namespace EditorDotNet.Canvas;

public class CanvasInterop : ICanvasInterop
{
    private const int DEFAULT_DPI = 96;
    private ToolTip _tooltip;
    private double _dpiScale;

    public CanvasInterop()
    {
        _dpiScale = 1;
        _tooltip = new ToolTip();
    }

    public void SetDpiScale(double dpiScale)
    {
        _dpiScale = dpiScale;
    }

    public void ShowTooltip(string tooltipText)
    {
        HideTooltip();

        _tooltip = new ToolTip();
        _tooltip.Content = tooltipText;
        _tooltip.LayoutTransform = GetDpiScaleTransform();
        _tooltip.IsOpen = true;
    }

    public void HideTooltip()
    {
        _tooltip.IsOpen = false;
    }

    private Transform GetDpiScaleTransform()
    {
        double dpi = _dpiScale;
        // The supplied scale is divided by the system DPI factor. For example, system DPI 144
        // gives a factor of 1.5, so a scale of 1.5 becomes a transform of 1.0.
        double monitorScaleFactor = Convert.ToDouble(DpiChecker.GetSystemDpi().X) / DEFAULT_DPI;
        double compensatedDpi = dpi / monitorScaleFactor;
        return new ScaleTransform(compensatedDpi, compensatedDpi);
    }
}
