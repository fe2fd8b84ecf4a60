/*
 * Turns one interop header and detail pair into a bindable row. A header containing the
 * language-code marker is replaced by a localized language label, and its detail is read as a
 * culture name.
 */
using System;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.DetailsView
{
	public class DetailItemViewModel : ViewModelBase
	{
		private string _header;
		private string _detail;

		public DetailItemViewModel(InteropDetailsItem interopItem)
		{
			//This is a language code property.
			if (interopItem.Header.Contains("<LanguageCode>"))
			{
				Header = SnagitCommonDotNetRes.Resources.DetailsLanguage;
				try
				{
					// A detail of "en-US" shows as "en-US,  " followed by the culture's display
					// name. A name the runtime does not recognise throws and falls back to the
					// unknown-language text.
					System.Globalization.CultureInfo info = new System.Globalization.CultureInfo(interopItem.Detail);
					Detail = interopItem.Detail + ",  " + info.DisplayName;
				}
				catch (System.Globalization.CultureNotFoundException)
				{
					Detail = interopItem.Detail + ",  " + SnagitCommonDotNetRes.Resources.DetailsUnknownLanguage;
				}
			}
			else
			{
				Header = interopItem.Header;
				Detail = interopItem.Detail;
			}
		}

		#region Public Properties

		public string Header
		{
			get => _header;
			set => SetProperty(ref _header, value);
		}

		public string Detail
		{
			get => _detail;
			set => SetProperty(ref _detail, value);
		}

		#endregion
	}
}
