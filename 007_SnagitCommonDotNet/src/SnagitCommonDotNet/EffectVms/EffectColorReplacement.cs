/*
 * Describes one rule that replaces an old color with a new one, with a mode and a matching
 * accuracy. Tolerance is not stored; it is read and written as 100 minus ColorAccuracy and is left
 * out of XML serialization.
 */
#region #### IMPORTS ####

using System;
using WPFCommonViewModel.ViewModel;
using System.Xml.Serialization;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectColorReplacement : ViewModelBase
	{
		#region #### PUBLIC PROPERTIES ####

		public InteropColor OldColor
		{
			get { return _oldColor; }
			set { SetProperty( ref _oldColor, value ); }
		}

		public InteropColor NewColor
		{
			get { return _newColor; }
			set { SetProperty( ref _newColor, value ); }
		}

		public ColorReplacementMode ColorReplacementMode
		{
			get { return _colorReplacementMode; }
			set { SetProperty( ref _colorReplacementMode, value ); }
		}

		public double ColorAccuracy
		{
			get { return _colorAccuracy; }
			set
			{
				// Tolerance is derived from this value, so its change is raised along with it.
				if( SetProperty( ref _colorAccuracy, value ) )
					OnPropertyChanged( "Tolerance" );
			}
		}

		[XmlIgnore]
		public double Tolerance
		{
			// For example, ColorAccuracy 85 reads as Tolerance 15, and setting Tolerance to 20
			// stores ColorAccuracy 80.
			get { return 100.0 - ColorAccuracy; }
			set { ColorAccuracy = 100.0 - value; }
		}

		#endregion

		#region #### PUBLIC METHODS ####

		public EffectColorReplacement Clone()
		{
			// The setters below give the copy new InteropColor instances built from the red, green
			// and blue channels, and they raise change notifications on the copy.
			EffectColorReplacement cloned = (EffectColorReplacement) MemberwiseClone();
			cloned.OldColor = new InteropColor( OldColor.Red, OldColor.Green, OldColor.Blue );
			cloned.NewColor = new InteropColor( NewColor.Red, NewColor.Green, NewColor.Blue );
			return cloned;
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private InteropColor _oldColor = new InteropColor();
		private InteropColor _newColor = new InteropColor { Red = 255, Green = 255, Blue = 255 };
		private ColorReplacementMode _colorReplacementMode;

		/// <summary>
		/// Accuracy starts at 100, so Tolerance starts at 0.
		/// </summary>
		private double _colorAccuracy = 100;

		#endregion
	}
}
