/*
 * Holds the settings for a border effect: the main, highlight and shadow colors, the widths,
 * whether the border is drawn as 3D, and whether the image grows to fit it. Clone makes a
 * member-by-member copy and then rebuilds each color from its channels.
 */
#region #### IMPORTS ####

using System;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsBorder : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		public bool Is3DBorder
		{
			get { return _is3DBorder; }
			set { SetProperty( ref _is3DBorder, value ); }
		}

		public bool IncreaseImageSize
		{
			get { return _increaseImageSize; }
			set { SetProperty( ref _increaseImageSize, value ); }
		}

		public InteropColor MainColor
		{
			get { return _mainColor; }
			set { SetProperty( ref _mainColor, value ); }
		}

		public InteropColor HighlightColor
		{
			get { return _highlightColor; }
			set { SetProperty( ref _highlightColor, value ); }
		}

		public InteropColor ShadowColor
		{
			get { return _shadowColor; }
			set { SetProperty( ref _shadowColor, value ); }
		}

		public double Width
		{
			get { return _width; }
			set { SetProperty( ref _width, value ); }
		}


		public double ShadowWidth
		{
			get { return _shadowWidth; }
			set { SetProperty( ref _shadowWidth, value ); }
		}

		#endregion

		#region #### CONSTRUCTION ####

		public override EffectSettings Clone()
		{
			// MemberwiseClone copies all the fields. The three colors are then replaced through
			// their setters with new InteropColor instances built from red, green and blue, so the
			// copy's colors are separate objects from the original's.
			EffectSettingsBorder cloned = (EffectSettingsBorder) MemberwiseClone();

			cloned.MainColor = new InteropColor( MainColor.Red, MainColor.Green, MainColor.Blue );
			cloned.HighlightColor = new InteropColor( HighlightColor.Red, HighlightColor.Green, HighlightColor.Blue );
			cloned.ShadowColor = new InteropColor( ShadowColor.Red, ShadowColor.Green, ShadowColor.Blue );

			return cloned;
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		/// <summary>
		/// The image grows by default, and the default width is 8. The default colors are light
		/// grey main, white highlight and mid grey shadow.
		/// </summary>
		private bool _increaseImageSize = true;
		private bool _is3DBorder;
		private InteropColor _mainColor = new InteropColor { Red = 192, Green = 192, Blue = 192 };
		private InteropColor _highlightColor = new InteropColor { Red = 255, Green = 255, Blue = 255 };
		private InteropColor _shadowColor = new InteropColor { Red = 128, Green = 128, Blue = 128 };
		private double _width = 8.0;
		private double _shadowWidth;

		#endregion
	}
}
