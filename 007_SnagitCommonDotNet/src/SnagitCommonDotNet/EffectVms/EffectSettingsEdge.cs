/*
 * Holds the settings for an edge effect: the edge type, its size, the directions, the bevel
 * direction, and a nested border and shadow. Choosing a type resets Size to that type's default
 * and changes SizeMaximum. Border and Shadow receive this object's KeepControlOpenCommand when
 * they are assigned and whenever that command changes. Clone rewires the event handler onto the
 * copy and deep-copies the nested settings and the directions.
 */
#region #### IMPORTS ####

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using WPFCommonControls;
using WPFCommonViewModel.Command;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsEdge : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		[XmlIgnore]
		public List<EdgeType> BindableEdgeTypeList { get; } = Enum.GetValues( typeof( EdgeType ) ).Cast<EdgeType>().Where( x => x != EdgeType.NoEdge ).ToList();
		public double Size
		{
			get { return _size; }

			set { SetProperty( ref _size, value ); }
		}

		/// <summary>
		/// Computed from Type on each read: 7 for Torn, 9 for Wave and 100 otherwise. Size is not
		/// clamped to it.
		/// </summary>
		public double SizeMaximum
		{
			get
			{
				switch( Type )
				{
					case EdgeType.Torn:
						return 7.0;
					case EdgeType.Wave:
						return 9.0;
					default:
						return 100.0;
				}
			}
		}

		public EdgeType Type
		{
			get { return _type; }
			set
			{
				// Returning early on an unchanged type keeps a size the user has set from being
				// reset.
				if( _type == value )
					return;

				_type = value;

				// Writes the field directly and raises the notifications itself, so listeners get
				// Type, Size and SizeMaximum together. For example, choosing Wave sets Size to 8,
				// under its maximum of 9. Types with no case here keep the previous size.
				switch( _type )
				{
					case EdgeType.Torn:
						_size = 4.0;
						break;
					case EdgeType.Wave:
						_size = 8.0;
						break;
					case EdgeType.Saw:
					case EdgeType.Sharktooth:
						_size = 25.0;
						break;
					case EdgeType.Fade:
						_size = 80.0;
						break;
					case EdgeType.Bevel:
						_size = 20.0;
						break;
				}

				OnPropertyChanged( "Type" );
				OnPropertyChanged( "Size" );
				OnPropertyChanged( "SizeMaximum" );
			}
		}

		public ObservableCollection<Direction> Directions
		{
			get { return _directions; }
			set { SetProperty( ref _directions, value ); }
		}

		public Direction BevelDirection
		{
			get { return _bevelDirection; }
			set { SetProperty( ref _bevelDirection, value ); }
		}

		public EffectSettingsBorder Border
		{
			get { return _border; }
			set
			{
				// The command is pushed only when the value changed and is not null.
				if ( SetProperty( ref _border, value ) && ( null != value ) )
				{
					_border.KeepControlOpenCommand = KeepControlOpenCommand;
				}
			}
		}

		public EffectSettingsShadow Shadow
		{
			get { return _shadow; }
			set
			{ 
				if ( SetProperty( ref _shadow, value ) && ( null != value ) )
				{
					_shadow.KeepControlOpenCommand = KeepControlOpenCommand;
				}
			}
		}

		#endregion

		#region #### CONSTRUCTION ####

		public EffectSettingsEdge()
		{
			// The defaults are set on the fields directly, so no notifications are raised during
			// construction.
			_size = 4.0;
			_type = EdgeType.Torn;
			_bevelDirection = Direction.South;

			// Starts with a black, zero-width border and a zero-size shadow. The setters give both
			// the current KeepControlOpenCommand.
			Border = new EffectSettingsBorder{Width=0.0, MainColor=new InteropColor{Red=0, Green=0, Blue=0}};

			Shadow = new EffectSettingsShadow{Size=0};

			// Subscribed after Border and Shadow exist, because the handler writes to both.
			PropertyChanged += OnPropertyChanged;
		}

		public override EffectSettings Clone()
		{
			EffectSettingsEdge cloned = (EffectSettingsEdge) MemberwiseClone();
			// MemberwiseClone copies the event's handlers, including the handler bound to the
			// original. It is removed, and the copy's own handler is added, so changes on the copy
			// update the copy's sub-settings.
			cloned.PropertyChanged -= OnPropertyChanged;
			cloned.PropertyChanged += cloned.OnPropertyChanged;

			cloned.Directions = new ObservableCollection<Direction>( Directions );
			// Assigning through the setters also hands the copy's KeepControlOpenCommand to the
			// cloned border and shadow.
			cloned.Border = (EffectSettingsBorder) Border.Clone();
			cloned.Shadow = (EffectSettingsShadow) Shadow.Clone();

			return cloned;
		}

		#endregion

		#region #### PRIVATE METHODS ####

		private void OnPropertyChanged( object sender, PropertyChangedEventArgs args )
		{
			// Pass the keep-open command on to the sub-effects.
			if( args.PropertyName == "KeepControlOpenCommand" )
			{
				// Assumes Border and Shadow are not null, which the constructor and Clone ensure.
				Border.KeepControlOpenCommand = KeepControlOpenCommand;
				Shadow.KeepControlOpenCommand = KeepControlOpenCommand;
			}
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		private double _size;
		private EdgeType _type;
		private ObservableCollection<Direction> _directions=new ObservableCollection<Direction>();
		private Direction _bevelDirection;

		private EffectSettingsBorder _border;
		private EffectSettingsShadow _shadow;

		#endregion
	}
}
