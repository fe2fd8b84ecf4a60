namespace SnagitCommonDotNet.Settings
{
    /// <summary>The application's settings that are not kept per user.</summary>
    public interface IAppSettingsProvider
    {
        AppSettings Settings { get; }
    }

    public sealed class AppSettings
    {
        /// <summary>How many items the editor's tray keeps open before it closes the oldest unpinned ones.</summary>
        public int TrayMaxItemCount { get; set; } = 50;
    }

    public sealed class AppSettingsProvider : IAppSettingsProvider
    {
        public AppSettings Settings { get; } = new AppSettings();
    }
}
