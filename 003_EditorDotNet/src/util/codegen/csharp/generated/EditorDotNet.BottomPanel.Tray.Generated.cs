/*
 * Extends the tray's interop contract with an awaitable call to combine selected videos and
 * read-only access to its TrayViewModel.
 */
using System.Threading.Tasks;
using ComInterop;
using Panels.Tray;
using SnagitCommonDotNet;
using WPFCommonControls;
using WPFCommonViewModel;

using EditorDotNet;
using EditorDotNet.BottomPanel;

namespace EditorDotNet.BottomPanel.Tray
{
    internal interface ITray : ITrayInterop
    {
        Task CombineSelectedVideos();
        TrayViewModel Model { get; }
    }
}
