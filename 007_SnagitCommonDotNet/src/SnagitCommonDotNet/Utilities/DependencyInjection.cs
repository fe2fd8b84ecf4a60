/*
 * Builds the app's shared service container: Initialize creates a Unity-backed adapter, publishes
 * it as the static Dependency.DependencyContainer that other code resolves from, and fills it
 * through RegisterCommon. Most services follow one pattern: the concrete class is registered once
 * with a container-controlled lifetime, which gives one instance per container. Each interface
 * that class serves is then mapped onto it without a lifetime of its own. Registrations without a
 * lifetime manager are transient, so every resolve builds a new object.
 */
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNet.VideoFromImages;
using TechSmith.ExtensibilityFramework.Plugins;
using TechSmith.DependencyInjection;
using SnagitCommonDotNet.ShareHistory;
using Unity.Lifetime;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Localization;

namespace SnagitCommonDotNet.Utilities
{
	public static class DependencyInjection
	{
		public static void Initialize()
		{
			// Each call replaces whatever container was published before, so services resolved
			// from an earlier container are not shared with the new one.
			Dependency.DependencyContainer = new SnagitDependencyContainerAdapter();
			RegisterCommon(Dependency.DependencyContainer);
		}

		/// <summary>
		/// The RegisterType overloads that take a LifetimeManager are extension methods that act
		/// only on a SnagitDependencyContainerAdapter; for any other IDependencyContainer they
		/// return null and register nothing, so those singleton registrations would be skipped.
		/// </summary>
		public static void RegisterCommon(IDependencyContainer container)
		{
			container.RegisterType<ProgramOutputManager, ProgramOutputManager>(new ContainerControlledLifetimeManager());
			container.RegisterType<IAboutDialog, AboutDialogViewModel>(new ContainerControlledLifetimeManager());
			// The single instance comes from this registration of the concrete type; the next line
			// only maps ISupportedLanguageProvider onto it.
			container.RegisterType<SupportedLanguageProvider>(new ContainerControlledLifetimeManager());
			container.RegisterType<ISupportedLanguageProvider, SupportedLanguageProvider>();

			container.RegisterType<OutputManager>(new ContainerControlledLifetimeManager());
			container.RegisterType<IOutputManager, OutputManager>();
			container.RegisterType<IOutputManagerInterop, OutputManager>();

			// Here the lifetime sits on the interface registration itself, so only resolves
			// through IFeatureResolver share one instance; the same holds for ISnagitPaths,
			// IThreadSafeFeatureProvider and IErrorDialog below.
			container.RegisterType<IFeatureResolver, FeatureResolver>(new ContainerControlledLifetimeManager());
			container.RegisterType<IOutputUpdater, OutputUpdater>();
			container.RegisterType<IOutputDownloader, OutputDownloader>();
			container.RegisterType<Outputter>(new ContainerControlledLifetimeManager());
			container.RegisterType<IOutputter, Outputter>();
			container.RegisterType<IOutputterInterop, Outputter>();
			container.RegisterType<ParentHandleProvider>(new ContainerControlledLifetimeManager());

			container.RegisterType<PluginContext>(new ContainerControlledLifetimeManager());
			container.RegisterType<IPluginContext, PluginContext>();

			container.RegisterType<OutputInstaller>(new ContainerControlledLifetimeManager());
			container.RegisterType<IOutputInstaller, OutputInstaller>();
			container.RegisterType<IOutputInstallerInterop, OutputInstaller>();

			container.RegisterType<SharingStateViewModel>(new ContainerControlledLifetimeManager());
			container.RegisterType<ISharingStateInterop, SharingStateViewModel>();

			// The instance is built right here, during registration rather than on first resolve,
			// and the container hands out that same object for IRegistryConfig.
			container.RegisterInstance<IRegistryConfig>(new RegistryConfigImpl());
			container.RegisterType<IFeatureSwitch, FeatureSwitchManager>();
			
			container.RegisterType<DotNetToaster>(new ContainerControlledLifetimeManager());
			container.RegisterType<IToaster, DotNetToaster>();
			container.RegisterType<IToasterInterop, DotNetToaster>();

			container.RegisterType<DotNetShareHistory>(new ContainerControlledLifetimeManager());
			container.RegisterType<IShareHistory, DotNetShareHistory>();
			container.RegisterType<IShareHistoryInterop, DotNetShareHistory>();
			container.RegisterType<IDirectory, SafeDirectory>();
			container.RegisterType<ISnagitPaths, SnagitPaths>(new ContainerControlledLifetimeManager());
			// Open generic mapping: a closed request such as ISettingsSerializer<Foo> resolves to
			// SettingsSerializer<Foo>, and with no lifetime given each resolve is a new object.
			container.RegisterType(typeof(ISettingsSerializer<>), typeof(SettingsSerializer<>));
			container.RegisterType<IThreadSafeFeatureProvider, ThreadSafeFeatureProvider>(new ContainerControlledLifetimeManager());

			container.RegisterType<IOutputIdProvider, OutputIdProvider>();
			container.RegisterType<IFileAccessor, FileAccessor>();
			container.RegisterType<IWindowUtil, WindowUtil>();

			container.RegisterType<IEnvironment, EnvironmentWrapper>();
			container.RegisterType<IErrorDialog, ErrorDialog>(new ContainerControlledLifetimeManager());
			container.RegisterType<MessageBoxFactory>(new ContainerControlledLifetimeManager());
			container.RegisterType<IMessageBoxFactory, MessageBoxFactory>();
			container.RegisterType<IMessageBoxFactoryInterop, MessageBoxFactory>();

			container.RegisterType(typeof(IXmlSerializer<>), typeof(XmlSerializerWrapper<>));

			container.RegisterType<VideoFromImagesViewModel>(new ContainerControlledLifetimeManager());
			container.RegisterType<IVideoFromImagesInterop, VideoFromImagesViewModel>();

			container.RegisterType<ICommonMessageLogger, CommonMessageLogger>();

			container.RegisterType<DotNetAppUtils>(new ContainerControlledLifetimeManager());
			container.RegisterType<IDotNetAppUtils, DotNetAppUtils>();
		}
	}
}
