using System;
using System.IO;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.ExtensibilityFramework;
using TechSmith.ExtensibilityFramework.Plugins;

namespace SnagitCommonDotNet.Outputs
{
	/// <summary>
	/// This class defines the context we provide for building plugins: see IPluginContext.
	/// </summary>
	public class PluginContext : IPluginContext
	{
		public PluginContext(ParentHandleProvider handleProvider, ISnagitPaths snagitPaths, IDirectory directory)
		{
			_handleProvider = handleProvider;

			string preferencesDir = Path.Combine(snagitPaths.AppDataRoamingSnagitDirectory, "Preferences");

			_outputPrefsDir = Path.Combine(preferencesDir,"Output");
			_directory = directory;
		}
		private readonly ParentHandleProvider _handleProvider;
		private readonly string _outputPrefsDir;
		private readonly IDirectory _directory;

		/// <summary>
		///  Returns the window or control that the plugin should parent its dialog to.
		/// </summary>
		public IntPtr GetParentWindowHwnd()
		{
			return _handleProvider.Handle;
		}

		/// <summary>
		/// Returns the preferences directory location based on an identifier
		/// </summary>
		/// <param name="id">The identifier</param>
		public string GetPreferencesDirectory(string id)
		{
			string fullPreferencesDirectoryName = Path.Combine(_outputPrefsDir, id);
			_directory.CreateDirectoryIfItDoesntExists(fullPreferencesDirectoryName);
			return fullPreferencesDirectoryName;
		}

		public string GetPreferencesDirectory(string pluginId, string moduleId)
		{
			string fullPreferencesDirectoryName = Path.Combine(_outputPrefsDir, pluginId, moduleId);
			_directory.CreateDirectoryIfItDoesntExists(fullPreferencesDirectoryName);
			return fullPreferencesDirectoryName;
		}
	}
}
