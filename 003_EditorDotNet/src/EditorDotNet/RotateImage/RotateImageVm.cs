using System;
using System.Windows.Input;
using System.Windows.Threading;
using EditorDotNet.Effects;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.RotateImage
{
    internal class RotateImageVm : ViewModelBase
    {
        private readonly IEffectsController _controller;
        private readonly DispatcherTimer _previewTimer;
        private int _angle;
        private bool _resizeCanvas = true;
        private ICommand _previewRotationCommand;

        /// <summary>
        ///     Creates a new instance of <see cref="RotateImageVm" />.
        /// </summary>
        /// <param name="controller">The effect controller</param>
        public RotateImageVm(IEffectsController controller)
        {
            _controller = controller;

            // The callback runs on the dispatcher of the constructing thread.
            _previewTimer = new DispatcherTimer(TimeSpan.FromSeconds(1.0), DispatcherPriority.Normal,
                PreviewRotationCallback, Dispatcher.CurrentDispatcher);
        }

        /// <summary>
        /// Get or set rotation angle.
        /// </summary>
        public int Angle
        {
            get => _angle;
            set => SetProperty(ref _angle, value);
        }

        /// <summary>
        /// Get or set whether or not to resize (crop/expand) the canvas.
        /// </summary>
        public bool ResizeCanvas
        {
            get => _resizeCanvas;
            set => SetProperty(ref _resizeCanvas, value);
        }

        /// <summary>
        /// Gets a command that will preview the rotation after a user
        /// has changed the rotation angle.
        /// Preview is delayed by one second from when this command is called.
        /// </summary>
        public ICommand PreviewRotationCommand =>
            _previewRotationCommand ?? (_previewRotationCommand = new RelayCommand(() =>
            {
                // Calls while the timer runs are ignored, so the preview fires one second after
                // the first call, not the last.
                if (_previewTimer.IsEnabled)
                {
                    return;
                }

                _previewTimer.Start();
            }));

        private void PreviewRotationCallback(object sender, EventArgs args)
        {
            // Stopping first makes the preview run once per Start rather than every second.
            _previewTimer.Stop();
            // Angle and ResizeCanvas are read at tick time, so edits made during the wait are
            // included.
            _controller.PreviewRotation(Angle, ResizeCanvas);
        }
    }
}
