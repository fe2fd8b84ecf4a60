/*
 * Holds a shadow's size, color and direction. Clone rebuilds the color so the copy gets its own
 * InteropColor.
 */
#region #### IMPORTS ####

using WPFCommonControls;
using System;
using WPFCommonViewModel.ViewModel;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsShadow : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		public int Size
		{
			get { return _size; }
			set { SetProperty( ref _size, value ); }
		}

		public InteropColor Color
		{
			get { return _color; }
			set { SetProperty( ref _color, value ); }
		}

		public Direction Direction
		{
			get { return _direction; }
			set { SetProperty( ref _direction, value ); }
		}

		#endregion

		#region #### PUBLIC METHODS ####
		public override EffectSettings Clone()
		{
			// MemberwiseClone copies the size and direction. The color is then rebuilt from its
			// red, green and blue channels.
			EffectSettingsShadow cloned = (EffectSettingsShadow) MemberwiseClone();

			cloned.Color = new InteropColor( Color.Red, Color.Green, Color.Blue );

			return cloned;
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		/// <summary>
		/// Starts at size 15, with the color from InteropColor's parameterless constructor, cast
		/// toward the south.
		/// </summary>
		private int _size = 15;
		private InteropColor _color = new InteropColor();
		private Direction _direction = Direction.South;

		#endregion
	}
}
