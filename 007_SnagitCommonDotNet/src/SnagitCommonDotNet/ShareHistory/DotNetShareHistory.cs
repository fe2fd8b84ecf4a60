/*
 * Keeps one share-history view model and shows at most one history window over it. AddShareEvent
 * converts the native bitmap, appends the event, then sorts and saves. Refresh reloads and sorts.
 * The window field is reused while the window is open and cleared when it closes.
 */
using System;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.Utilities;

namespace SnagitCommonDotNet.ShareHistory
{
    public class DotNetShareHistory : IShareHistory, IShareHistoryInterop
    {
        private ShareHistoryWindow _window;
        private readonly ShareHistoryVm _model;

        public DotNetShareHistory(ISnagitPaths snagitPaths)
        {
            _model = new ShareHistoryVm(snagitPaths.UserSettingsDirectory);
        }

        public void AddShareEvent(string documentName, string destinationName, string destinationLink, IntPtr documentHBitmap)
        {
            var bitmap = documentHBitmap.ConvertHBitmamToBitmap();
            var shareEvent = new ShareEvent(documentName, destinationName, destinationLink, bitmap);
            _model.ShareEvents.Add(shareEvent);
            _model.SortShareHistory();
            _model.SaveShareHistory();
        }

        public void Refresh()
        {
            _model.LoadShareHistory();
            _model.SortShareHistory();
        }

        public void OpenShareHistoryWindow()
        {
            // An existing window is made visible and brought forward instead of opening a second
            // one.
            if (_window != null)
            {
                _window.Visibility = System.Windows.Visibility.Visible;
                _window.Activate();
                return;
            }

            _window = new ShareHistoryWindow(_model);
            _window.Closed += OnShareHistoryWindowClosed;

            _window.Show();
        }

        private void OnShareHistoryWindowClosed(object sender, EventArgs eventArgs)
        {
            // Unhooking and clearing the field lets the next OpenShareHistoryWindow build a new
            // window, since a closed WPF window cannot be shown again.
            _window.Closed -= OnShareHistoryWindowClosed;
            _window = null;
        }
    }
}
