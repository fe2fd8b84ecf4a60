/*
 * Holds an observable list of color replacement rules for a color replacement effect, with
 * commands to add and delete rules. The commands are created the first time they are read and
 * cached in fields excluded from binary and XML serialization. Clone builds a new instance with a
 * deep copy of the list.
 */
#region #### IMPORTS ####

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using WPFCommonViewModel.Command;

#endregion

namespace SnagitCommonDotNet.EffectVms
{
	[Serializable]
	public class EffectSettingsColorReplacement : EffectSettings
	{
		#region #### PUBLIC PROPERTIES ####

		[XmlIgnore]
		public RelayCommand AddNewColorReplacementCommand
		{
			get
			{
				// Built once and then reused. Each run inserts a default rule at index 0, so new
				// rules appear at the top of the list.
				return _addNewColorReplacementCommand ?? ( _addNewColorReplacementCommand = new RelayCommand(
				() =>
				{
					ColorReplacements.Insert( 0, new EffectColorReplacement() );
				} ) );
			}
		}

		[XmlIgnore]
		public RelayCommand<EffectColorReplacement> DeleteColorReplacementCommand
		{
			get
			{
				return _deleteColorReplacementCommand ?? ( _deleteColorReplacementCommand = new RelayCommand<EffectColorReplacement>(
				colorReplacement =>
				{
					// If the rule is not in the list, ObservableCollection.Remove returns false
					// and nothing changes.
					ColorReplacements.Remove( colorReplacement );
				} ) );
			}
		}

		public ObservableCollection<EffectColorReplacement> ColorReplacements { get; set; } = new ObservableCollection<EffectColorReplacement>();
		#endregion

		#region #### PUBLIC METHODS ####

		public override EffectSettings Clone()
		{
			// Builds a fresh instance instead of using MemberwiseClone, and sets only
			// ColorReplacements, with every rule cloned. The commands on the copy are created the
			// next time they are read, so their actions change the copy's own list.
			return new EffectSettingsColorReplacement()
			{
				ColorReplacements = new ObservableCollection<EffectColorReplacement>(
						ColorReplacements.Select( i => i.Clone() )
				)
			};
		}

		#endregion

		#region #### PRIVATE FIELDS ####

		[NonSerialized]
		private RelayCommand _addNewColorReplacementCommand;

		[NonSerialized]
		private RelayCommand<EffectColorReplacement> _deleteColorReplacementCommand;

		#endregion
	}
}
