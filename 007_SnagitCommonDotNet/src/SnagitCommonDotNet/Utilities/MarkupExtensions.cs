/*
 * XAML markup extensions that hand a control a RelayCommand. IRedirect is resolved from the shared
 * container only when the command runs, and if that resolve yields null the command does nothing.
 */
using TechSmith.DependencyInjection;
using System;
using System.Windows.Markup;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Utilities
{
	[MarkupExtensionReturnType(typeof(RelayCommand))]
	public class HelpRedirectExtension : MarkupExtension
	{
		public string Target { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return new RelayCommand(() => Dependency.DependencyContainer.Resolve<IRedirect>()?.LaunchHelpRedirect(Target));
		}
	}

	[MarkupExtensionReturnType(typeof(RelayCommand))]
	public class RedirectExtension : MarkupExtension
	{
		public RedirectExtension()
		{
		}

		/// <summary>
		/// Lets markup pass Target as a positional argument instead of a named property.
		/// </summary>
		public RedirectExtension(string target)
		{
			Target = target;
		}

		public string Target { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return new RelayCommand(new Action(() => Dependency.DependencyContainer.Resolve<IRedirect>()?.LaunchRedirect(Target)));
		}
	}
}
