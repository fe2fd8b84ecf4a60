// Stand-in for the maker's WPFCommonControls.WaitCursor (library not available): shows the wait cursor while alive
// (using block) and restores the previous override cursor when disposed.
using System;
using System.Windows.Input;

namespace WPFCommonControls
{
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor _previous;

        public WaitCursor()
        {
            _previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previous;
        }
    }
}
