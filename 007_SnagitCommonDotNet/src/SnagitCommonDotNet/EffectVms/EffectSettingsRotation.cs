/*
 * Holds a rotation angle and whether the image is resized for the rotation, which is on by
 * default.
 */
#region #### IMPORTS ####

using System;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsRotation : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		public int Angle
		{
			get { return _angle; }
			set { SetProperty( ref _angle, value ); }
		}

		public bool ResizeImage
		{
			get { return _resizeImage; }
			set { SetProperty( ref _resizeImage, value ); }
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private int _angle;
		private bool _resizeImage = true;

		#endregion
	}
}
