/*
 * Asks the user, through the injected message-box factory, to confirm deleting or removing files,
 * and reports whether they chose Yes. ShowDeleteDialog picks the title and message text from the
 * action and the file count, then shows Yes and No buttons. It passes the "do not prompt again"
 * flag by reference, so the factory can update it. DoNotPromptAgain returns that flag as it was
 * last set.
 */
using System.Collections.Generic;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNetRes;

namespace EditorDotNet.DeleteFileDialog
{
	public sealed class DeleteFileDialog : IDeleteFileDialog
	{
		/// <summary>
		/// These are the button result codes. Only YesResult counts as confirmation, so any other
		/// value from the message box returns false.
		/// </summary>
		private const uint YesResult = 1;
		private const uint NoResult = 0;

		private readonly IMessageBoxFactory _messageBoxFactory;
		private bool _doNotPromptAgainChecked;

		public DeleteFileDialog(IMessageBoxFactory messageBoxFactory)
		{
			_messageBoxFactory = messageBoxFactory;
		}

		public bool ShowDeleteDialog(int numFiles, bool recyclingBin, bool removeFromLibrary)
		{
			string title = removeFromLibrary
				? Resources.RemoveFromLibraryDialogTitle
				: Resources.DeleteFileDialogTitle;

			string message = BuildMessage(numFiles, recyclingBin, removeFromLibrary);

			List<ButtonInfo> buttons = new List<ButtonInfo>
			{
				new ButtonInfo(Resources.DeleteFileDialogYes, YesResult, false, true),
				new ButtonInfo(Resources.DeleteFileDialogNo, NoResult, false, false),

			};

			uint result = _messageBoxFactory.ShowMessageBox(
				message,
				title,
				buttons,
				true,
				ref _doNotPromptAgainChecked);

			return result == YesResult;
		}

		/// <summary>
		/// Removal from the library takes precedence over recycling. A count of 0 or 1 uses the
		/// singular text, while a count such as 3 is formatted into the plural text.
		/// </summary>
		private static string BuildMessage(int numFiles, bool recyclingBin, bool removeFromLibrary)
		{
			if (removeFromLibrary)
			{
				return numFiles <= 1
					? Resources.RemoveFromLibrarySingleMessage
					: string.Format(Resources.RemoveFromLibraryMultipleMessage, numFiles);
			}

			if (recyclingBin)
			{
				return numFiles <= 1
					? Resources.DeleteFileRecycleSingleMessage
					: string.Format(Resources.DeleteFileRecycleMultipleMessage, numFiles);
			}

			return numFiles <= 1
				? Resources.DeleteFileSingleMessage
				: string.Format(Resources.DeleteFileMultipleMessage, numFiles);
		}

		public bool DoNotPromptAgain()
		{
			return _doNotPromptAgainChecked;
		}
	}
}
