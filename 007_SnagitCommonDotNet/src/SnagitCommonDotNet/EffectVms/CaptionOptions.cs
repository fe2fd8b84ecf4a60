/*
 * Holds the text, font and colors for an image caption as a bindable view-model, and each setter
 * raises change notification through SetProperty from ViewModelBase. TextColor and BackgroundColor
 * are stored as InteropColor and mirrored by WPF Color properties with no fields of their own.
 * Writing either form ends in the InteropColor setter, which raises notifications for both names,
 * so bound controls on either side stay in step. Clone gives a member-by-member copy.
 */
#region #### IMPORTS ####

using System.Drawing;
using WPFCommonViewModel.ViewModel;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	public class CaptionOptions : ViewModelBase
	{
		#region #### PUBLIC PROPERTIES ####

		public bool HasBorder
		{
			get { return _hasBorder; }
			set { SetProperty( ref _hasBorder, value ); }
		}

		public InteropColor BorderColor
		{
			get { return _borderColor; }
			set { SetProperty( ref _borderColor, value ); }
		}

		/// <summary>
		/// Converts on every read and wraps each write in a new InteropColor, so a write goes
		/// through TextColor's setter and its notifications.
		/// </summary>
		public Color BindableTextColor
		{
			get { return TextColor.ToColor(); }
			set { TextColor = new InteropColor( value ); }
		}

		public Color BindableBackgroundColor
		{
			get { return BackgroundColor.ToColor(); }
			set { BackgroundColor = new InteropColor( value ); }
		}

		public InteropColor TextColor
		{
			get { return _textColor; }
			set
			{
				// The bindable wrapper has no field, so its change is raised here, and only when
				// SetProperty reports that the stored value changed.
				if ( SetProperty( ref _textColor, value ) )
					OnPropertyChanged( "BindableTextColor" );
			}
		}

		public InteropColor BackgroundColor
		{
			get { return _backgroundColor; }
			set
			{
				if( SetProperty( ref _backgroundColor, value ) )
					OnPropertyChanged("BindableBackgroundColor");
			}
		}

		public InteropColor ShadowColor
		{
			get { return _shadowColor; }
			set { SetProperty( ref _shadowColor, value ); }
		}

		public InteropColor OutlineColor
		{
			get { return _outlineColor; }
			set { SetProperty( ref _outlineColor, value ); }
		}

		public int FontHeight
		{
			get { return _fontHeight; }
			set { SetProperty( ref _fontHeight, value ); }
		}

		public int FontWeight
		{
			get { return _fontWeight; }
			set { SetProperty( ref _fontWeight, value ); }
		}

		public int FontItalic
		{
			get { return _fontItalic; }
			set { SetProperty( ref _fontItalic, value ); }
		}

		public int FontUnderline
		{
			get { return _fontUnderline; }
			set { SetProperty( ref _fontUnderline, value ); }
		}

		public int FontPitchFamily
		{
			get { return _fontPitchFamily; }
			set { SetProperty( ref _fontPitchFamily, value ); }
		}

		public string FontFaceName
		{
			get { return _fontFaceName; }
			set { SetProperty( ref _fontFaceName, value ); }
		}

		public string Caption
		{
			get { return _caption; }
			set { SetProperty( ref _caption, value ); }
		}

		#endregion

		#region #### PUBLIC METHODS ####

		/// <summary>
		/// MemberwiseClone copies the fields member by member and does not rebuild the color fields
		/// the way the effect settings' Clone methods do.
		/// </summary>
		public CaptionOptions Clone()
		{
			return (CaptionOptions) MemberwiseClone();
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private bool _hasBorder;

		/// <summary>
		/// Default colors are given as red, green and blue channel values: white text on a dark
		/// background, with a red border.
		/// </summary>
		private InteropColor _borderColor = new InteropColor { Red = 255, Green = 0, Blue = 0 };
		private InteropColor _textColor = new InteropColor { Red = 255, Green = 255, Blue = 255 };
		private InteropColor _backgroundColor = new InteropColor { Red = 42, Green = 49, Blue = 55 };
		private InteropColor _shadowColor = new InteropColor { Red = 192, Green = 192, Blue = 192 };
		private InteropColor _outlineColor = new InteropColor { Red = 255, Green = 255, Blue = 255 };

		private int _fontHeight = 14;
		private int _fontWeight;
		private int _fontItalic;
		private int _fontUnderline;
		private int _fontPitchFamily = 34;
		/// <summary>
		/// Read from System.Drawing.SystemFonts each time an instance is created, so the default
		/// face follows the system's message box font.
		/// </summary>
		private string _fontFaceName = SystemFonts.MessageBoxFont.Name;
		/// <summary>
		/// Starts as an empty string, not null.
		/// </summary>
		private string _caption = "";

		#endregion
	}
}
