/*
 * Holds the trim settings: whether trimming is automatic, and the left, top, right and bottom
 * amounts. All of them start false or 0.
 */
#region #### IMPORTS ####

using System;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsTrim : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		public bool AutoTrim
		{
			get { return _autoTrim; }
			set { SetProperty( ref _autoTrim, value ); }
		}

		public int Left
		{
			get { return _left; }
			set { SetProperty( ref _left, value ); }
		}

		public int Top
		{
			get { return _top; }
			set { SetProperty( ref _top, value ); }
		}

		public int Right
		{
			get { return _right; }
			set { SetProperty( ref _right, value ); }
		}

		public int Bottom
		{
			get { return _bottom; }
			set { SetProperty( ref _bottom, value ); }
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private bool _autoTrim;
		private int _left;
		private int _top;
		private int _right;
		private int _bottom;

		#endregion
	}
}
