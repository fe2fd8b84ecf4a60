using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	/// The View Model for a Capture Output in Snagit.
	/// </summary>
	public class OutputViewModel : ViewModelBase, IOutputUpdateInfo
	{
		#region Fields

		private readonly TechSmithOutput _output;
		private bool _isPendingUninstall;
		private Version _latestAvailableVersion;
		private UpdateState _currentUpdateState;

		#endregion

		#region Constructors

		private OutputViewModel()
		{
			OutputId = PluginId = "0";
			Title = SnagitCommonDotNetRes.Resources.OutputNoneTitle;
			ShareTypes = DocumentShareType.ImageAndVideoShareType;
		}

		/// <summary>
		/// Constructor for a built-in Snagit Output.
		/// </summary>
		public OutputViewModel(string id, string title, string description, IntPtr iconHandle, DocumentShareType shareTypes)
		{
			IsBuiltIn = true;
			OutputId = PluginId = id;
			Title = title;
			Description = description;
			IconBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
				iconHandle,
				Int32Rect.Empty,
				BitmapSizeOptions.FromEmptyOptions());
			ShareTypes = shareTypes;

			switch (id)
			{
				case "25234":
					Options = new ClipboardOptionsViewModel();
					break;
				case "25231":
					Options = new EmailOptionsViewModel();
					break;
				case "25233":
					Options = new ProgramOutputOptionsViewModel();
					break;
				default:
					Options = new OutputOptionsViewModel();
					break;
			}
		}

		/// <summary>
		/// Creates an OutputViewModel that represents the provided ITechSmithOutput.
		/// </summary>
		/// <param name="output">The ITechSmithOutput to represent.</param>
		public OutputViewModel(TechSmithOutput output)
		{
			_output = output;

			// Information for the GUI
			Description = output.Description;

			OutputId = output.Id;
			PluginId = output.PluginId;
			Title = output.Name;
			HasOptions = output.CanShowOptions;
			CurrentVersion = output.Version;
			IconBitmap = TechSmithOutputUtils.GetIconForOutput(output);
			HasMenu = output.HasMenu;

			//Set up the types of documents the output supports.
			if (output.SupportsVideos)
			{
				ShareTypes |= DocumentShareType.VideoShareType;
			}
			if (output.SupportsAnimatedGifs)
			{
				ShareTypes |= DocumentShareType.AnimatedImageShareType;
			}
			if (output.SupportsImages)
			{
				ShareTypes |= DocumentShareType.ImageShareType;
			}
		}


		#endregion

		#region Properties

		/// <summary>
		/// None Output. Has no capabilities.
		/// </summary>
		public static readonly OutputViewModel None = new OutputViewModel();

		/// <summary>
		/// Determines if this output is a built-in Snagit Output.
		/// </summary>
		public bool IsBuiltIn { get; }

		/// <summary>
		/// The icon for this output.
		/// </summary>
		public BitmapSource IconBitmap { get; }

		/// <summary>
		/// Determines if this output has a menu.
		/// </summary>
		public bool HasMenu { get; }

		/// <summary>
		/// Represents if this Output has user configurable options.
		/// </summary>
		public bool HasOptions { get; }

		/// <summary>
		/// The title of this Output.
		/// </summary>
		public string Title { get; }

		/// <summary>
		/// The description of this Output.
		/// </summary>
		public string Description { get; }

		/// <summary>
		/// The Id of this output.
		/// </summary>
		public string OutputId { get; }

		/// <summary>
		/// The plugin ID of this output.
		/// </summary>
		public string PluginId { get; }

		/// <summary>
		/// The type of document this output supports.
		/// </summary>
		public DocumentShareType ShareTypes { get; }

		/// <summary>
		/// The view model for this output's options.
		/// </summary>
		public OutputOptionsViewModel Options { get; }

		/// <summary>
		/// True if this plugin is pending uninstall.
		/// </summary>
		public bool IsPendingUninstall
		{
			get => _isPendingUninstall;
			set => SetProperty(ref _isPendingUninstall, value);
		}

		public Version CurrentVersion { get; }
		public Version LatestAvailableVersion
		{
			get => _latestAvailableVersion;
			set => SetProperty(ref _latestAvailableVersion, value);
		}

		public UpdateState CurrentUpdateState
		{
			get => _currentUpdateState;
			set => SetProperty(ref _currentUpdateState, value);
		}

		/// <summary>
		/// The menu items that belong to this output.
		/// </summary>
		public IEnumerable<IOutputMenuItem> Menu
		{
			get
			{
				try
				{
					return  _output.GetMenu();
				}
				catch 
				{
					return new List<IOutputMenuItem>();
				}
			}
		}

		#endregion

		#region Operations

		public ICommand ShowOptionsCommand { get; set; }

		public ICommand UninstallOutputCommand { get; set; }

		public ICommand UpdateOutputCommand { get; set; }

		#endregion

		private bool _isEnabled = true;

		/// <summary>The output is turned on in the output preferences (shown in share menus and the toolbar).</summary>
		public bool IsEnabled
		{
			get => _isEnabled;
			set => SetProperty(ref _isEnabled, value);
		}
	}
}
