/*
 * Shows the GIF creation dialog modally over the resolved parent window, filled in with the given
 * options. The edited options go back to the controller only when the dialog returns true.
 */
using SnagitCommonDotNet.Utilities;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.CreateGifDialog
{
	public class CreateGifDialog : ICreateGifDialog
	{
		public void Show(ICreateGifDialogController controller, GifOptimizeType gifType, int frameRate,
			bool enableDithering, bool fadeToBlack, bool loopingEnabled, double origWidth, double origHeight)
		{
			CreateGifDialogContent dialog = new CreateGifDialogContent();
			// The new size starts at the original size, and the aspect ratio is kept by default.
			CreateGifDialogVm viewModel = new CreateGifDialogVm
			{
				Controller = controller,
				GifType = gifType,
				FrameRate = frameRate,
				DitheringEnabled = enableDithering,
				FadeToBlackEnabled = fadeToBlack,
				LoopingEnabled = loopingEnabled,
				OrigWidth = origWidth,
				OrigHeight = origHeight,
				NewWidth = origWidth,
				NewHeight = origHeight,
				KeepAspectRatio = true,
			};
			dialog.DataContext = viewModel;
			var result = dialog.ShowDialog(DependencyContainer.Resolve<IParentWindowWrapper>().Handle);

			// ShowDialog may return null or false, and either one means no options are sent.
			if (result != null && (bool)result)
			{
				controller.CreateGifOptions(viewModel.GifType, viewModel.FrameRate, viewModel.DitheringEnabled,
					viewModel.FadeToBlackEnabled, viewModel.LoopingEnabled, viewModel.NewWidth, viewModel.NewHeight);
			}
		}
	}
}
