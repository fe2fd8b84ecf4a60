/*
 * Rejects a paste into a TextBox when the pasted text, once trimmed, is empty or holds any
 * character that is not allowed in file names. A rejected paste plays the system beep and is
 * cancelled; any other paste goes through unchanged.
 */
using System;
using System.IO;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class FileSafePasteBehavior : Behavior<TextBox>
	{
		/// <summary>
		/// The pattern needs one or more characters, none from the escaped set of invalid file-name
		/// characters, anchored at both ends, so an empty string fails as well.
		/// </summary>
		private static readonly string _legalFileName = $"^[^{Regex.Escape(new string(Path.GetInvalidFileNameChars()))}]+$";

		protected override void OnAttached()
		{
			if(AssociatedObject == null)
			{
				return;
			}

			DataObject.AddPastingHandler(AssociatedObject, PasteHandler);
		}

		protected override void OnDetaching()
		{
			if(AssociatedObject == null)
			{
				return;
			}

			DataObject.RemovePastingHandler(AssociatedObject, PasteHandler);
		}

		private static void PasteHandler(object sender, DataObjectPastingEventArgs e)
		{
			// Only string data is checked; a paste with no text format passes through untouched.
			var pastedText = e?.SourceDataObject?.GetData(typeof(string)) as string;
			if(e == null || pastedText == null)
			{
				return;
			}

			// Trimming is only for the check: whitespace-only text trims to empty and is rejected,
			// while accepted text is pasted as it was.
			pastedText = pastedText.Trim();

			if(Regex.IsMatch(pastedText, _legalFileName) == false)
			{
				SystemSounds.Beep.Play();
				e.CancelCommand();
			}
		}
	}
}
