/*
 * Event data telling a GIF-creation handler whether to use the selection; the value is fixed at
 * construction.
 */
namespace VideoPlaybackControls
{
    using System;

    public class CreateGifEventArgs : EventArgs
    {
        public CreateGifEventArgs(bool useSelection)
        {
            this.UseSelection = useSelection;
        }

        public bool UseSelection { get; private set; }
    }
}
