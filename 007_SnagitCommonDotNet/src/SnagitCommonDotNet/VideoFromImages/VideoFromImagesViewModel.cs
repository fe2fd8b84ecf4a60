/*
 * View model for the video-from-images controls. It mirrors the state and position pushed in
 * through IVideoFromImagesInterop and sends navigation and background-color commands to the editor
 * process over IPC. Incoming calls update bindable properties through SetProperty. Outgoing calls
 * use an IPC controller resolved once from the dependency container and are skipped when none was
 * resolved.
 */
using System.Windows.Media;
using SnagitCommonDotNet.Utilities;
using static TechSmith.DependencyInjection.Dependency;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.VideoFromImages
{
    public class VideoFromImagesViewModel : ViewModelBase, IVideoFromImagesInterop
    {
        private bool _isActive;
        public Color _backgroundColor = Color.FromRgb(35, 40, 47);
        private VideoFromImagesPosition _position;
        /// <summary>
        /// The null-conditional lets the view model be created when no container exists, in which
        /// case every send becomes a no-op.
        /// </summary>
        private readonly IIPCNotifyController _ipcNotifyController = DependencyContainer?.Resolve<IIPCNotifyController>();

        public void PreviousImage()
        {
            _ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor , IPCNotifyWhich.ipcGoPreviousImage, 0, false, false);
        }

        public void NextImage()
        {
            _ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcGoNextImage, 0, false, false);
        }

        public void ChangeColor(Color backgroundColor)
        {
            // The local property updates first, so the view shows the new color even when no
            // message can be sent.
            BackgroundColor = backgroundColor;

            var red = backgroundColor.R;
            var green = backgroundColor.G;
            var blue = backgroundColor.B;

            // Packs the color with red in the low byte and drops alpha; for example, RGB(35, 40,
            // 47) gives 47*65536 + 40*256 + 35 = 3090467.
            var colorInt = blue * (256 * 256) + green * 256 + red;

            _ipcNotifyController?.SendIPCNotify(IPCNotifyProcess.processSnagItEditor, IPCNotifyWhich.ipcChangeVfiBackgroundColor, colorInt, false, false);
        }

        public void OnCurrentStateChanged(VideoFromImagesStates state)
        {
            // Every state other than Off counts as active.
            IsActive = state != VideoFromImagesStates.Off;
        }

        public void OnCurrentImageChanged(VideoFromImagesPosition pos)
        {
            Position = pos;
        }

        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value);
        }

        public VideoFromImagesPosition Position
        {
            get => _position;
            set => SetProperty(ref _position, value);
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }
    }
}
