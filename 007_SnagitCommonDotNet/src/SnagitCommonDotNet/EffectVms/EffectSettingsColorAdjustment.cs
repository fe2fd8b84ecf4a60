/*
 * Holds brightness, contrast, hue, saturation and gamma as bindable doubles. Each setter notifies
 * through SetProperty.
 */
#region #### IMPORTS ####

using System;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsColorAdjustment : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####
		public double Brightness
		{
			get { return _brightness; }
			set { SetProperty( ref _brightness, value ); }
		}

		public double Contrast
		{
			get { return _contrast; }
			set { SetProperty( ref _contrast, value ); }
		}

		public double Hue
		{
			get { return _hue; }
			set { SetProperty( ref _hue, value ); }
		}

		public double Saturation
		{
			get { return _saturation; }
			set { SetProperty( ref _saturation, value ); }
		}

		public double Gamma
		{
			get { return _gamma; }
			set { SetProperty( ref _gamma, value ); }
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private double _brightness;
		private double _contrast;
		/// <summary>
		/// Gamma starts at 1.0, while every other adjustment starts at 0.
		/// </summary>
		private double _gamma = 1.0;
		private double _hue;
		private double _saturation;

		#endregion
	}
}
