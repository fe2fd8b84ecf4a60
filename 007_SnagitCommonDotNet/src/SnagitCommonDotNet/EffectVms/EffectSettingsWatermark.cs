/*
 * Holds the settings for a watermark: the image file, its position offsets and scale, embossing,
 * overlay, smoothing, and an optional transparent color. The command for picking the file is
 * assigned from outside and is kept out of both XML and binary serialization. Clone copies all the
 * fields member by member and then gives the copy its own transparent color.
 */
#region #### IMPORTS ####

using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using WPFCommonControls;
using WPFCommonViewModel.Command;
using System;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsWatermark : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####
		/// <summary>
		/// This command has a setter but no lazy creation, so it stays null until something assigns
		/// it.
		/// </summary>
		[XmlIgnore]
		public RelayCommand<EffectSettingsWatermark> SelectWatermarkFileCommand
		{
			get { return _selectWatermarkFileCommand; }
			set { SetProperty( ref _selectWatermarkFileCommand, value ); }
		}

		public string FilePath
		{
			get { return _filePath; }
			set { SetProperty( ref _filePath, value ); }
		}

		public double HorizontalOffset
		{
			get { return _horizontalOffset; }
			set { SetProperty( ref _horizontalOffset, value ); }
		}

		public double VerticalOffset
		{
			get { return _verticalOffset; }
			set { SetProperty( ref _verticalOffset, value ); }
		}

		public double ImageScale
		{
			get { return _imageScale; }
			set { SetProperty( ref _imageScale, value ); }
		}


		/// <summary>
		/// Gets or sets the setting which turns on/off the watermark embossing.
		/// </summary>
		public bool Emboss
		{
			get { return _emboss; }
			set { SetProperty( ref _emboss, value ); }
		}

		/// <summary>
		/// Gets or sets the direction for the watermark embossing.
		/// </summary>
		public Direction EmbossDirection
		{
			get { return _embossDirection; }
			set { SetProperty( ref _embossDirection, value ); }
		}

		/// <summary>
		/// Gets or sets the depth for the watermark embossing.
		/// </summary>
		public double EmbossDepth
		{
			get { return _embossDepth; }
			set { SetProperty( ref _embossDepth, value ); }
		}

		public bool Overlay
		{
			get { return _overlay; }
			set { SetProperty( ref _overlay, value ); }
		}


		public bool SmoothScale
		{
			get { return _smoothScale; }
			set { SetProperty( ref _smoothScale, value ); }
		}


		public bool UseTransparentColor
		{
			get { return _useTransparentColor; }
			set { SetProperty( ref _useTransparentColor, value ); }
		}

		public InteropColor TransparentColor
		{
			get { return _transparentColor; }
			set { SetProperty( ref _transparentColor, value ); }
		}

		#endregion

		#region #### CONSTRUCTION ####

		public override EffectSettings Clone()
		{
			// The file path and the command are copied as they are. Only TransparentColor is
			// rebuilt, from its red, green and blue channels.
			EffectSettingsWatermark cloned = (EffectSettingsWatermark) MemberwiseClone();

			cloned.TransparentColor = new InteropColor( TransparentColor.Red, TransparentColor.Green, TransparentColor.Blue );

			return cloned;
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		/// <summary>
		/// Resolved when the instance is created, as Images/Snagitwm.png beside the executing
		/// assembly's location.
		/// </summary>
		private string _filePath = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "Images", "Snagitwm.png" );
		/// <summary>
		/// The defaults are offsets of 10, a scale of 100, and embossing on toward the east with a
		/// depth of 50.
		/// </summary>
		private double _horizontalOffset = 10.0;
		private double _verticalOffset = 10.0;
		private double _imageScale = 100.0;
		private bool _emboss = true;
		private Direction _embossDirection = Direction.East;
		private double _embossDepth = 50.0;
		private bool _overlay;
		private bool _smoothScale = true;
		private bool _useTransparentColor;
		private InteropColor _transparentColor = new InteropColor();

		/// <summary>
		/// Excluded from binary serialization along with the property's XmlIgnore, so a
		/// deserialized instance has no command until one is assigned.
		/// </summary>
		[NonSerialized]
		private RelayCommand<EffectSettingsWatermark> _selectWatermarkFileCommand;
		#endregion
	}
}
