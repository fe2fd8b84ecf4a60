namespace SnagitCommonDotNet.Utilities
{
    /// <summary>The colour theme of the app's own windows: dark, light, or as Windows is set.</summary>
    public enum UIColorTheme
    {
        Dark,
        Light,
        System
    }
}
