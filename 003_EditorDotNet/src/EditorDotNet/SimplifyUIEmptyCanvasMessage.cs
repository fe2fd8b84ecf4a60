using System;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;

namespace EditorDotNet
{
    /// <summary>
    /// This is for backwards compatability when the editor had some simplified UI, but the editor still
    /// had the annotations that were applied in the simple UI which is all annotations.
    /// SW.TP.13505
    /// </summary>
    public class SimplifyUIEmptyCanvasMessage
    {
		private readonly string _boldMessage;
		private readonly string _message;
		private readonly string _title;

		public SimplifyUIEmptyCanvasMessage()
		{
			_boldMessage = Resources.SimplifyUIEmptyCanvasBoldMsg;
			_message = Resources.SimplifyUIEmptyCanvasMsg;
			_title = "";
		}

		public BoolItem? NoNagSetting { get; set; }
		public IntPtr ParentWindow { get; set; }
		public bool? ShowDialog()
		{
			if (NoNagSetting.HasValue && RegistryConfig.GetValue(NoNagSetting.Value))
			{
				return true;
			}

			var vmb = new CustomMessageBox(_message, _title)
			{
				EnableDontShowAgainCheck = NoNagSetting.HasValue
			};

			vmb.SetBoldMsg = _boldMessage;
			vmb.AddButton(new ButtonVm
			{
				Text = Resources.Ok,
				IsDefault = true,
				ClickedCommand = new RelayCommand(() =>
				{
					vmb.Close();
				})
			});

			vmb.ShowDialog(ParentWindow);
			if (NoNagSetting.HasValue && vmb.DontShowAgainChecked)
			{
				RegistryConfig.SetValue(NoNagSetting.Value, true);
			}

			return true;
		}
	}
}
