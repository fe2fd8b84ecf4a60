using EditorDotNet.Utils;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using System.Windows.Media;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.NewImageDialog
{
    internal sealed class NewImageDialog : INewImageDialog
    {
        private readonly EditorStateManager _editorState;
        private readonly ITrackerbirdController _analyticsController;

        public NewImageDialog(EditorStateManager editorState, ITrackerbirdController analyticsController)
        {
            _editorState = editorState;
            _analyticsController = analyticsController;
        }

        /// <summary>
        /// Open the new image dialog.
        /// </summary>
        /// <param name="controller">controller to notify of user actions</param>
        /// <param name="w">default width of image</param>
        /// <param name="h">default height of image</param>
        /// <param name="a">default background color alpha</param>
        /// <param name="r">default background color red</param>
        /// <param name="g">default background color green</param>
        /// <param name="b">default background color blue</param>
        public void Show(INewImageController controller, int w, int h, int a, int r, int g, int b)
        {
            var dialog = new NewImageDialogContent();
            var context = new NewImageDialogVm
            {
                Width = w,
                Height = h,
                BackgroundColor = Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b),
            };

            dialog.DataContext = context;
            var shouldCreateNewImage = dialog.ShowDialog(DependencyContainer.Resolve<IParentWindowWrapper>().Handle) ?? false;

            if(!shouldCreateNewImage)
            {
                return;
            }

            controller?.CreateNewImage(context.Width, context.Height, context.BackgroundColor.A, context.BackgroundColor.R, context.BackgroundColor.G, context.BackgroundColor.B, true);
            _editorState.CanvasColor = context.BackgroundColor;
            _analyticsController.TrackEventUnderGroup(TrackerGroup.CaptureAndEdit, TrackerEvent.CreatedImageFromScratch);
        }
    }
}
