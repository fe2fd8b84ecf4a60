/*
 * Holds the settings for a filter effect: the filter type, its intensity, and the allowed
 * intensity range for that type. Changing the type resets the intensity to that type's default and
 * raises notifications for the intensity and both range limits.
 */
#region #### IMPORTS ####

using System;
using WPFCommonViewModel.ViewModel;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsFilter : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		/// <summary>
		/// Gets or sets the type of filter.
		/// </summary>
		public FilterType CurrentFilterType
		{
			get { return _currentFilterType; }
			set
			{
				// Returning early on an unchanged type keeps the user's intensity from being
				// reset.
				if( _currentFilterType == value )
					return;

				_currentFilterType = value;

				// Reset intensity to default value
				switch( CurrentFilterType )
				{
					case FilterType.Soften:
						_intensity = 3;
						break;
					case FilterType.Sharpen:
						_intensity = 15;
						break;
					case FilterType.Opacity:
						_intensity = 100;
						break;
					case FilterType.Monochrome:
						_intensity = 85;
						break;
				}

				OnPropertyChanged( "CurrentFilterType" );
				OnPropertyChanged( "Intensity" );
				OnPropertyChanged( "IntensityMaximum" );
				OnPropertyChanged( "IntensityMinimum" );
			}
		}

		public int Intensity
		{
			get { return _intensity; }
			set { SetProperty( ref _intensity, value ); }
		}

		/// <summary>
		/// For example, Soften allows 1 to 11, and every other type allows 0 to 100. Intensity
		/// itself is not clamped.
		/// </summary>
		public int IntensityMaximum
		{
			get
			{
				switch( CurrentFilterType )
				{
					case FilterType.Soften: return 11;
					default: return 100;
				}
			}
		}

		public int IntensityMinimum
		{
			get
			{
				switch( CurrentFilterType )
				{
					case FilterType.Soften: return 1;
					default: return 0;
				}
			}
		}

		public bool ShowAdvancedFilters
		{
			get { return _showAdvancedFilters; }
			set { SetProperty( ref _showAdvancedFilters, value ); }
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private FilterType _currentFilterType = FilterType.Grayscale;
		/// <summary>
		/// Starts at 3 even though the starting type is Grayscale. This value equals Soften's reset
		/// value.
		/// </summary>
		private int _intensity = 3;
		private bool _showAdvancedFilters;

		#endregion
	}
}
