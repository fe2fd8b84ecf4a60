/*
 * Flags the host sets before starting; full screen, region selection and guidelines are on by
 * default, scrolling is off.
 */
namespace Selection
{
    /// <summary>What the host allows in this selection.</summary>
    public class SelectionWindowSettings
    {
        public bool IsFullscreenAllowed { get; set; } = true;

        public bool IsScrollingSelectionAllowed { get; set; }

        public bool IsRegionSelectionAllowed { get; set; } = true;

        public bool IsGuidelinesAllowed { get; set; } = true;
    }
}
