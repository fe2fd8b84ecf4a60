namespace Panels
{
    /// <summary>
    /// The two orientations of a Panel.
    /// </summary>
    public enum PanelOrientation
    {
        Vertical = 0,
        Horizontal = 1
    }
}
