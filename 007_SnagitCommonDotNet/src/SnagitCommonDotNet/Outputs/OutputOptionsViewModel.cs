/*
 * Option view models for outputs: an empty base and three subclasses. Two of them hold bool
 * settings that raise change notification through SetProperty. OutputViewModel's built-in
 * constructor picks the subclass from the output id.
 */
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
	public class OutputOptionsViewModel : ViewModelBase
	{
		public OutputOptionsViewModel()
		{
		}
	}

	/// <summary>
	/// PasteAsHTML and EmbedImagesInEmail are independent flags, and nothing here links them.
	/// </summary>
	public class EmailOptionsViewModel: OutputOptionsViewModel
	{
		private bool _pasteAsHtml;
		public bool PasteAsHTML
		{
			get { return _pasteAsHtml; }
			set { SetProperty( ref _pasteAsHtml, value); }
		}

		private bool _embedImagesInEmail;
		public bool EmbedImagesInEmail
		{
			get { return _embedImagesInEmail; }
			set { SetProperty( ref _embedImagesInEmail, value); }
		}

		public EmailOptionsViewModel()
		{
		}
	}

	public class ClipboardOptionsViewModel : OutputOptionsViewModel
	{
		private bool _preventClipboardTransparency;

		public bool PreventClipboardTransparency
		{
			get { return _preventClipboardTransparency; }
			set { SetProperty( ref _preventClipboardTransparency, value); }
		}
		
		public ClipboardOptionsViewModel()
		{
		}
	}

	public class ProgramOutputOptionsViewModel : OutputOptionsViewModel
	{
		public ProgramOutputOptionsViewModel()
		{
		}
	}
}
