/*
 * Works out the folders and files the program uses for settings, outputs and templates. Most paths
 * derive from UserSettingsDirectory, which a registry value can override. Output and template
 * folders also carry the fixed version text "20".
 */
using System;
using System.IO;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace SnagitCommonDotNet.Utilities
{
	class SnagitPaths : ISnagitPaths
	{
		private const string TemplateFolder = "Templates";

		private readonly IEnvironment _environment;
		private readonly IRegistryConfig _registry;

		public SnagitPaths(IEnvironment environment, IRegistryConfig registry)
		{
			_environment = environment;
			_registry = registry;
		}

		/// <summary>
		/// Per-user local app data plus the vendor folder; the roaming variant below does the same
		/// with roaming app data.
		/// </summary>
		private string AppDataLocalTechSmithDirectory => Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ExampleVendor");

		private string AppDataRoamingTechSmithDirectory => Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ExampleVendor");

		/// <summary>
		/// A non-empty registry value wins and has its environment variables expanded, so
		/// %LOCALAPPDATA%\Custom becomes the full local path plus \Custom. Otherwise the default is
		/// the vendor folder under local app data plus the app subfolder.
		/// </summary>
		public string UserSettingsDirectory
		{
			get
			{
				string path = _registry.GetValue(StringItem.UserSettingsPath);
				if (!string.IsNullOrEmpty(path))
				{
					return _environment.ExpandEnvironmentVariables(path);
				}
				return Path.Combine(AppDataLocalTechSmithDirectory, "Snagit");
			}
		}

		/// <summary>
		/// With a registry override this returns the override as is, without the "20" subfolder;
		/// with none it appends \20 to the default settings folder.
		/// </summary>
		public string UserSettingsDirectoryMajorSpecific
		{
			get
			{
				string path = _registry.GetValue(StringItem.UserSettingsPath);
				if (!string.IsNullOrEmpty(path))
				{
					return _environment.ExpandEnvironmentVariables(path);
				}
				return Path.Combine(UserSettingsDirectory, "20");
			}
		}

		public string AppDataRoamingSnagitDirectory => Path.Combine(AppDataRoamingTechSmithDirectory, "Snagit");

		public string OutputInstallRootDirectory => Path.Combine(this.UserSettingsDirectory, "Outputs");

		/// <summary>
		/// "20" minus one gives 19, so this is the settings folder plus \Outputs\19.
		/// </summary>
		public string PreviousOutputInstallDirectory => Path.Combine(this.OutputInstallRootDirectory, 
																		(int.Parse("20") - 1).ToString());

		/// <summary>
		/// The AccessoryInstallPath registry value replaces the whole path, not just the version
		/// folder.
		/// </summary>
		public string OutputInstallDirectory
		{
			get
			{
				string directory = Path.Combine(OutputInstallRootDirectory, "20");
				string path = _registry.GetValue(StringItem.AccessoryInstallPath);
				if (!string.IsNullOrEmpty(path))
				{
					directory = _environment.ExpandEnvironmentVariables(path);
				}
				return directory;
			}
		}

		string SnagitWithVersion => $"Snagit {"20"}";

		public string LegacyOutputInstallDirectory => Path.Combine(UserSettingsDirectory, "Accessories");

		public string DefaultOutputsDirectory => Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ExampleVendor", SnagitWithVersion, "DefaultOutputs");

		public string DefaultTemplatesDirectory => Path.Combine(_environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ExampleVendor", SnagitWithVersion, TemplateFolder);

		public string UserTemplatesDirectory => Path.Combine(UserSettingsDirectory, TemplateFolder);

		/// <summary>
		/// The name keeps the literal {0} placeholder, so the path returned below still contains
		/// it.
		/// </summary>
		private const string PresetsXmlFileName = "Presets{0}.xml";
		public string PresetsXmlFilePath => Path.Combine(UserSettingsDirectory, PresetsXmlFileName);

		public string CustomFontsDirectory => Path.Combine(UserSettingsDirectory, "Fonts");
	}
}
