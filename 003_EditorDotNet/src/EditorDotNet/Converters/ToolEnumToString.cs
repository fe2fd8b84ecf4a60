/*
 * Turns a tool-mode enum value into localized text for WPF bindings. By default the text is the
 * tool's short name alone. When UseFullDescription is set, the text is the name, then hotkey text,
 * a line break and a longer description. Both public Convert overloads unwrap their input to a
 * ToolMode and pass it to one private Convert, which picks between the two lookups. The full form
 * calls the name lookup again, so the name and description switch tables must stay paired mode for
 * mode.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SnagitCommonDotNetRes;

namespace EditorDotNet.Converters
{
	/// <summary>
	/// Deriving from DependencyObject lets UseFullDescription be a dependency property, so each
	/// converter instance can have it set or bound in markup.
	/// </summary>
	class ToolEnumToString : DependencyObject, IValueConverter, IMultiValueConverter
	{
		public bool UseFullDescription
		{
			get { return (bool)GetValue(UseFullDescriptionProperty); }
			set { SetValue(UseFullDescriptionProperty, value); }
		}

		/// <summary>
		/// Registered with a default of false, so a converter declared without setting it produces
		/// only the short name.
		/// </summary>
		public static readonly DependencyProperty UseFullDescriptionProperty =
			DependencyProperty.Register("UseFullDescription", typeof(bool), typeof(ToolEnumToString), new PropertyMetadata(false));

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null or non-ToolMode value fails the nullable cast, and GetValueOrDefault then
			// falls back to the enum's zero value, so such input still yields that value's text
			// instead of throwing. No hotkey text is available on this single-value path.
			return Convert((value as global::ToolsManager.ToolMode?).GetValueOrDefault(), null);
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Expects at least two bound values, with the mode first and the hotkey text second;
			// fewer throws IndexOutOfRangeException. A second value that is not a string becomes
			// null, which adds nothing when concatenated later.
			return Convert((values[0] as global::ToolsManager.ToolMode?).GetValueOrDefault(), values[1] as string);
		}

		/// <summary>
		/// This is the single decision point shared by both public overloads, and hotkeyText is
		/// only used in the full-description form.
		/// </summary>
		private object Convert(global::ToolsManager.ToolMode mode, string hotkeyText)
		{
			if (UseFullDescription)
			{
				return ToolModeToFullDescription(mode, hotkeyText);
			}

			return ToolModeToString(mode);
		}

		/// <summary>
		/// Maps each listed mode to its localized short name from the resource class; a mode with
		/// no case returns null.
		/// </summary>
		string ToolModeToString(global::ToolsManager.ToolMode mode)
		{
			switch (mode)
			{
				case global::ToolsManager.ToolMode.None:
					return Resources.ToolNone;
				case global::ToolsManager.ToolMode.VectorSelection:
					return Resources.ToolMove;
				case global::ToolsManager.ToolMode.Selection:
					return Resources.ToolSelection;
				case global::ToolsManager.ToolMode.Arrow:
					return Resources.ToolArrow;
				case global::ToolsManager.ToolMode.Callouts:
					return Resources.ToolCallout;
				case global::ToolsManager.ToolMode.Pen:
					return Resources.ToolPen;
				case global::ToolsManager.ToolMode.Line:
					return Resources.ToolLine;
				case global::ToolsManager.ToolMode.Shape:
					return Resources.ToolShape;
				case global::ToolsManager.ToolMode.Blur:
					return Resources.ToolBlur;
				case global::ToolsManager.ToolMode.Step:
					return Resources.ToolStep;
				case global::ToolsManager.ToolMode.Stamp:
					return Resources.ToolStamp;
				case global::ToolsManager.ToolMode.Highlight:
					return Resources.ToolHighlight;
				case global::ToolsManager.ToolMode.Fill:
					return Resources.ToolFill;
				case global::ToolsManager.ToolMode.Eraser:
					return Resources.ToolErase;
				case global::ToolsManager.ToolMode.Crop:
					return Resources.ToolCrop;
				case global::ToolsManager.ToolMode.CutOut:
					return Resources.ToolCutout;
				case global::ToolsManager.ToolMode.Text:
					return Resources.ToolText;
				case global::ToolsManager.ToolMode.Magnify:
					return Resources.ToolMagnify;
				case global::ToolsManager.ToolMode.MagicWand:
					return Resources.ToolMagicWand;
				case global::ToolsManager.ToolMode.SimplifiedUI:
					return Resources.ToolSimplifiedUI;
				case global::ToolsManager.ToolMode.Favorites:
					return Resources.ToolFavorites;
				case global::ToolsManager.ToolMode.Cursor:
					return Resources.ToolCursor;
				default:
					return null;
			}
		}

		string ToolModeToFullDescription(global::ToolsManager.ToolMode mode, string hotkeyText)
		{
			// String concatenation treats null pieces as empty, so for an unmapped mode the result
			// is just the hotkey text and a line break. For example, with hotkey text " (A)" the
			// output is the Arrow name, then " (A)", a newline and the Arrow description.
			return ToolModeToString(mode) + hotkeyText + Environment.NewLine + ToolModeToDescription(mode);
		}

		/// <summary>
		/// Must list the same modes as ToolModeToString. A mode added to only one switch produces a
		/// name without a description, or a description without a name.
		/// </summary>
		string ToolModeToDescription(global::ToolsManager.ToolMode mode)
		{
			switch (mode)
			{
				case global::ToolsManager.ToolMode.None:
					return Resources.ToolNoneDescription;
				case global::ToolsManager.ToolMode.VectorSelection:
					return Resources.ToolMoveDescription;
				case global::ToolsManager.ToolMode.Selection:
					return Resources.ToolSelectionDescription;
				case global::ToolsManager.ToolMode.Arrow:
					return Resources.ToolArrowDescription;
				case global::ToolsManager.ToolMode.Callouts:
					return Resources.ToolCalloutDescription;
				case global::ToolsManager.ToolMode.Pen:
					return Resources.ToolPenDescription;
				case global::ToolsManager.ToolMode.Line:
					return Resources.ToolLineDescription;
				case global::ToolsManager.ToolMode.Shape:
					return Resources.ToolShapeDescription;
				case global::ToolsManager.ToolMode.Blur:
					return Resources.ToolBlurDescription;
				case global::ToolsManager.ToolMode.Step:
					return Resources.ToolStepDescription;
				case global::ToolsManager.ToolMode.Stamp:
					return Resources.ToolStampDescription;
				case global::ToolsManager.ToolMode.Highlight:
					return Resources.ToolHighlightDescription;
				case global::ToolsManager.ToolMode.Fill:
					return Resources.ToolFillDescription;
				case global::ToolsManager.ToolMode.Eraser:
					return Resources.ToolEraseDescription;
				case global::ToolsManager.ToolMode.Crop:
					return Resources.ToolCropDescription;
				case global::ToolsManager.ToolMode.CutOut:
					return Resources.ToolCutoutDescription;
				case global::ToolsManager.ToolMode.Text:
					return Resources.ToolTextDescription;
				case global::ToolsManager.ToolMode.Magnify:
					return Resources.ToolMagnifyDescription;
				case global::ToolsManager.ToolMode.MagicWand:
					return Resources.ToolMagicWandDescription;
				case global::ToolsManager.ToolMode.SimplifiedUI:
					return Resources.ToolSimplifiedUIDescription;
				case global::ToolsManager.ToolMode.Favorites:
					return Resources.ToolFavoritesDescription;
				case global::ToolsManager.ToolMode.Cursor:
					return Resources.ToolCursorDescription;
				default:
					return null;
			}
		}

		/// <summary>
		/// Both ConvertBack overloads throw, so any binding that uses this converter has to be
		/// one-way.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
