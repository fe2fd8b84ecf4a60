/*
 * Holds the settings for a scale effect: the scale type, the target size in pixels, and the width
 * and height percentages. While KeepAspectRatio is on, setting either percentage copies the value
 * to the other.
 */
#region #### IMPORTS ####

using System;
using WPFCommonViewModel.Command;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsScale : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		public ScaleType EffectScaleType
		{
			get { return _effectScaleType; }
			set { SetProperty( ref _effectScaleType, value ); }
		}

		public bool KeepAspectRatio
		{
			get { return _keepAspectRatio; }
			set { SetProperty( ref _keepAspectRatio, value ); }
		}

		public int TargetWidth
		{
			get { return _targetWidth; }
			set { SetProperty( ref _targetWidth, value ); }
		}

		public int TargetHeight
		{
			get { return _targetHeight; }
			set { SetProperty( ref _targetHeight, value ); }
		}

		public int ScalePercentageWidth
		{
			get { return _scalePercentageWidth; }
			set
			{
				// Writes the other field directly instead of calling its setter, which would copy
				// the value back, and then raises that notification itself. For example, with the
				// ratio kept, setting the width to 150 makes both 150. Turning KeepAspectRatio on
				// later does not resync values that already differ.
				if ( SetProperty( ref _scalePercentageWidth, value ) && KeepAspectRatio )
				{
					_scalePercentageHeight = ScalePercentageWidth;
					OnPropertyChanged( "ScalePercentageHeight" );
				}
			}
		}

		public int ScalePercentageHeight
		{
			get { return _scalePercentageHeight; }
			set
			{
				if ( SetProperty( ref _scalePercentageHeight, value ) && KeepAspectRatio )
				{
					_scalePercentageWidth = ScalePercentageHeight;
					OnPropertyChanged( "ScalePercentageWidth" );
				}
			}
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private ScaleType _effectScaleType;
		private bool _keepAspectRatio=true;
		/// <summary>
		/// The defaults are a 320 by 200 target and 100 percent on both axes.
		/// </summary>
		private int _targetWidth = 320;
		private int _targetHeight = 200;
		private int _scalePercentageWidth = 100;
		private int _scalePercentageHeight = 100;

		#endregion
	}
}
