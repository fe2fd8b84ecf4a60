using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SnagitCommonDotNetRes;

namespace EditorDotNet.Converters
{
	class ToolEnumToString : DependencyObject, IValueConverter, IMultiValueConverter
	{
		public bool UseFullDescription
		{
			get { return (bool)GetValue(UseFullDescriptionProperty); }
			set { SetValue(UseFullDescriptionProperty, value); }
		}

		public static readonly DependencyProperty UseFullDescriptionProperty =
			DependencyProperty.Register("UseFullDescription", typeof(bool), typeof(ToolEnumToString), new PropertyMetadata(false));

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert((value as ToolsManager.ToolMode?).GetValueOrDefault(), null);
		}

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert((values[0] as ToolsManager.ToolMode?).GetValueOrDefault(), values[1] as string);
		}

		private object Convert(ToolsManager.ToolMode mode, string hotkeyText)
		{
			if (UseFullDescription)
			{
				return ToolModeToFullDescription(mode, hotkeyText);
			}

			return ToolModeToString(mode);
		}

		string ToolModeToString(ToolsManager.ToolMode mode)
		{
			switch (mode)
			{
				case ToolsManager.ToolMode.None:
					return Resources.ToolNone;
				case ToolsManager.ToolMode.VectorSelection:
					return Resources.ToolMove;
				case ToolsManager.ToolMode.Selection:
					return Resources.ToolSelection;
				case ToolsManager.ToolMode.Arrow:
					return Resources.ToolArrow;
				case ToolsManager.ToolMode.Callouts:
					return Resources.ToolCallout;
				case ToolsManager.ToolMode.Pen:
					return Resources.ToolPen;
				case ToolsManager.ToolMode.Line:
					return Resources.ToolLine;
				case ToolsManager.ToolMode.Shape:
					return Resources.ToolShape;
				case ToolsManager.ToolMode.Blur:
					return Resources.ToolBlur;
				case ToolsManager.ToolMode.Step:
					return Resources.ToolStep;
				case ToolsManager.ToolMode.Stamp:
					return Resources.ToolStamp;
				case ToolsManager.ToolMode.Highlight:
					return Resources.ToolHighlight;
				case ToolsManager.ToolMode.Fill:
					return Resources.ToolFill;
				case ToolsManager.ToolMode.Eraser:
					return Resources.ToolErase;
				case ToolsManager.ToolMode.Crop:
					return Resources.ToolCrop;
				case ToolsManager.ToolMode.CutOut:
					return Resources.ToolCutout;
				case ToolsManager.ToolMode.Text:
					return Resources.ToolText;
				case ToolsManager.ToolMode.Magnify:
					return Resources.ToolMagnify;
				case ToolsManager.ToolMode.MagicWand:
					return Resources.ToolMagicWand;
				case ToolsManager.ToolMode.SimplifiedUI:
					return Resources.ToolSimplifiedUI;
				case ToolsManager.ToolMode.Favorites:
					return Resources.ToolFavorites;
				case ToolsManager.ToolMode.Cursor:
					return Resources.ToolCursor;
				default:
					return null;
			}
		}

		string ToolModeToFullDescription(ToolsManager.ToolMode mode, string hotkeyText)
		{
			return ToolModeToString(mode) + hotkeyText + Environment.NewLine + ToolModeToDescription(mode);
		}

		string ToolModeToDescription(ToolsManager.ToolMode mode)
		{
			switch (mode)
			{
				case ToolsManager.ToolMode.None:
					return Resources.ToolNoneDescription;
				case ToolsManager.ToolMode.VectorSelection:
					return Resources.ToolMoveDescription;
				case ToolsManager.ToolMode.Selection:
					return Resources.ToolSelectionDescription;
				case ToolsManager.ToolMode.Arrow:
					return Resources.ToolArrowDescription;
				case ToolsManager.ToolMode.Callouts:
					return Resources.ToolCalloutDescription;
				case ToolsManager.ToolMode.Pen:
					return Resources.ToolPenDescription;
				case ToolsManager.ToolMode.Line:
					return Resources.ToolLineDescription;
				case ToolsManager.ToolMode.Shape:
					return Resources.ToolShapeDescription;
				case ToolsManager.ToolMode.Blur:
					return Resources.ToolBlurDescription;
				case ToolsManager.ToolMode.Step:
					return Resources.ToolStepDescription;
				case ToolsManager.ToolMode.Stamp:
					return Resources.ToolStampDescription;
				case ToolsManager.ToolMode.Highlight:
					return Resources.ToolHighlightDescription;
				case ToolsManager.ToolMode.Fill:
					return Resources.ToolFillDescription;
				case ToolsManager.ToolMode.Eraser:
					return Resources.ToolEraseDescription;
				case ToolsManager.ToolMode.Crop:
					return Resources.ToolCropDescription;
				case ToolsManager.ToolMode.CutOut:
					return Resources.ToolCutoutDescription;
				case ToolsManager.ToolMode.Text:
					return Resources.ToolTextDescription;
				case ToolsManager.ToolMode.Magnify:
					return Resources.ToolMagnifyDescription;
				case ToolsManager.ToolMode.MagicWand:
					return Resources.ToolMagicWandDescription;
				case ToolsManager.ToolMode.SimplifiedUI:
					return Resources.ToolSimplifiedUIDescription;
				case ToolsManager.ToolMode.Favorites:
					return Resources.ToolFavoritesDescription;
				case ToolsManager.ToolMode.Cursor:
					return Resources.ToolCursorDescription;
				default:
					return null;
			}
		}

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
