/*
 * Holds the settings for a caption effect: which details the caption text includes, the time and
 * date formats with their order, where the caption is printed, and a nested CaptionOptions for the
 * text's look. Each setter notifies through SetProperty. Clone makes a member-by-member copy and
 * then gives the copy its own CaptionOptions through CaptionOptions.Clone, so style changes on one
 * do not reach the other.
 */
#region #### IMPORTS ####

using System;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsCaption : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		public bool IncludeUserName
		{
			get { return _includeUserName; }
			set { SetProperty( ref _includeUserName, value ); }
		}

		public bool IncludeComputerName
		{
			get { return _includeComputerName; }
			set { SetProperty( ref _includeComputerName, value ); }
		}

		public bool IncludeUserComment
		{
			get { return _includeUserComment; }
			set { SetProperty( ref _includeUserComment, value ); }
		}

		public bool PromptForUserComment
		{
			get { return _promptForUserComment; }
			set { SetProperty( ref _promptForUserComment, value ); }
		}

		public bool IncludeTimeDate
		{
			get { return _includeTimeDate; }
			set { SetProperty( ref _includeTimeDate, value ); }
		}

		public bool PrintAtBottom
		{
			get { return _printAtBottom; }
			set { SetProperty( ref _printAtBottom, value ); }
		}

		public string TimeFormat
		{
			get { return _timeFormat; }
			set { SetProperty( ref _timeFormat, value ); }
		}

		public string DateFormat
		{
			get { return _dateFormat; }
			set { SetProperty( ref _dateFormat, value ); }
		}

		public string CustomTimeFormat
		{
			get { return _customTimeFormat; }
			set { SetProperty( ref _customTimeFormat, value ); }
		}

		public string CustomDateFormat
		{
			get { return _customDateFormat; }
			set { SetProperty( ref _customDateFormat, value ); }
		}

		public TimeStampOrder DateTimeOrder
		{
			get { return _dateTimeOrder; }
			set { SetProperty( ref _dateTimeOrder, value ); }
		}

		public CaptionOptions ImageCaption
		{
			get { return _imageCaption; }
			set { SetProperty( ref _imageCaption, value ); }
		}

		public bool IncludeAppName
		{
			get { return _includeAppName; }
			set { SetProperty( ref _includeAppName, value ); }
		}

		public bool IncludeAppVersion
		{
			get { return _includeAppVersion; }
			set { SetProperty( ref _includeAppVersion, value ); }
		}

		public bool IncludeOsVersion
		{
			get { return _includeOsVersion; }
			set { SetProperty( ref _includeOsVersion, value ); }
		}

		#endregion

		#region #### PUBLIC METHODS ####

		public override EffectSettings Clone()
		{
			// ImageCaption must not be null here, because its Clone is called without a check.
			EffectSettingsCaption cloned = (EffectSettingsCaption) MemberwiseClone();
			cloned.ImageCaption = ImageCaption.Clone();
			return cloned;
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private bool _includeTimeDate = true;
		/// <summary>
		/// Both formats start as the literal text "Windows Default", and both custom formats start
		/// empty.
		/// </summary>
		private string _timeFormat = "Windows Default";
		private string _dateFormat = "Windows Default";
		private string _customTimeFormat = "";
		private string _customDateFormat = "";

		/// <summary>
		/// This field is excluded from binary serialization by [NonSerialized]. Its initializer
		/// still runs on normal construction.
		/// </summary>
		[NonSerialized]
		private CaptionOptions _imageCaption = new CaptionOptions();
		
		private bool _includeUserName;
		private bool _includeComputerName;
		private bool _includeUserComment;
		private bool _promptForUserComment;
		private bool _printAtBottom;
		private TimeStampOrder _dateTimeOrder;

		/// <summary>
		/// The application name, application version and OS version are included by default. The
		/// other include flags start false, while time and date start true.
		/// </summary>
		private bool _includeAppName = true;
		private bool _includeAppVersion = true;
		private bool _includeOsVersion = true;

		#endregion
	}
}
