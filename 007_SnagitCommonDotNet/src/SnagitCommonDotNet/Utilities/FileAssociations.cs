/*
 * Opens the Windows advanced default-apps dialog for this application, under a registration name
 * built from the executing assembly's major version.
 */
using SnagitCommonDotNet.Localization;
using System;
using System.Reflection;
using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
	public class FileAssociations
	{
		public static void ShowFileAssociationsDialog()
		{
			int major = Assembly.GetExecutingAssembly().GetName().Version.Major;
			IApplicationAssociationRegistrationUI fileAssociationDialog = new ApplicationAssociationRegistrationUI();
			// The major version is appended after the dot, so version 20 gives a name ending in
			// .20.
			fileAssociationDialog.LaunchAdvancedAssociationUI($"SnagIt.{major}");
		}
	}
}
