/*
 * Checks the program's dependency container. Singletons registered under a class and its
 * interfaces share one instance, while transient ones do not. Every non-generic registration must
 * resolve except those tied to WPF. Other tests reuse StartContainer, which initializes the
 * container as the host would and registers fakes for the controllers the host supplies.
 */
using System;
using System.Linq;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.DependencyInjection;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>Tests that share the program's one static container run one at a time.</summary>
    [CollectionDefinition("Container", DisableParallelization = true)]
    public class ContainerCollection { }

    [Collection("Container")]
    public class DependencyInjectionTests
    {
        /// <summary>Starts the container as the host does, plus the host's controllers as fakes.</summary>
        internal static IDependencyContainer StartContainer()
        {
            // Initialize runs first; the fakes then go into the container it set up, which is
            // returned so callers can add their own registrations.
            DependencyInjection.Initialize();
            var container = Dependency.DependencyContainer;
            container.RegisterInstance<IOutputController>(new FakeOutputController());
            container.RegisterInstance<IFeatureSwitchController>(new FakeFeatureSwitchController());
            container.RegisterInstance<IProgramOutputManagerController>(new FakeProgramOutputController());
            container.RegisterInstance<IAppUtilsController>(new FakeAppUtilsController());
            return container;
        }

        /// <summary>
        /// Finds a type by full name in the common assembly and throws if it is absent; used for
        /// classes the test names only as strings.
        /// </summary>
        private static Type CommonType(string fullName) => typeof(DependencyInjection).Assembly.GetType(fullName, true);

        [Fact]
        public void InterfaceAndClassOfOneSingletonShareTheInstance()
        {
            var container = StartContainer();

            var installer = container.Resolve(CommonType("SnagitCommonDotNet.Outputs.OutputInstaller"));
            Assert.NotNull(installer);
            Assert.Same(installer, container.Resolve<IOutputInstaller>());
            Assert.Same(installer, container.Resolve<IOutputInstallerInterop>());
            // Resolving the class a second time returns the object already handed out, so the
            // singleton is not recreated.
            Assert.Same(installer, container.Resolve(CommonType("SnagitCommonDotNet.Outputs.OutputInstaller")));

            Assert.Same(container.Resolve<PluginContext>(), container.Resolve<TechSmith.ExtensibilityFramework.Plugins.IPluginContext>());
            Assert.Same(container.Resolve<ParentHandleProvider>(), container.Resolve<ParentHandleProvider>());
            Assert.Same(container.Resolve<ISnagitPaths>(), container.Resolve<ISnagitPaths>());
            Assert.Same(container.Resolve<SnagitCommonDotNet.Utilities.MessageBoxes.IMessageBoxFactory>(), container.Resolve<SnagitCommonDotNet.Utilities.MessageBoxes.IMessageBoxFactoryInterop>());

            // Transient registrations give a new object each time.
            Assert.NotSame(container.Resolve<IFileAccessor>(), container.Resolve<IFileAccessor>());
        }

        [Fact]
        public void EveryRegisteredTypeResolvesUnlessItNeedsWpfAtRunTime()
        {
            var container = StartContainer();
            // The adapter is cast to reach the underlying container's list of registrations.
            var unity = ((SnagitDependencyContainerAdapter)container).UnityContainer;
            var wpfBound = new[]
            {
                "ProgramOutputManager", "IAboutDialog", "OutputManager", "IOutputManager", "IOutputManagerInterop", "Outputter", "IOutputter", "IOutputterInterop",
                "SharingStateViewModel", "ISharingStateInterop", "DotNetToaster", "IToaster", "IToasterInterop",
                "DotNetShareHistory", "IShareHistory", "IShareHistoryInterop", "VideoFromImagesViewModel", "IVideoFromImagesInterop"
            };

            var resolved = 0;
            // Open generic definitions are skipped because they cannot be resolved without type
            // arguments; a closed form is checked after the loop.
            foreach (var registration in unity.Registrations.Where(x => !x.RegisteredType.IsGenericTypeDefinition).ToList())
            {
                var name = registration.RegisteredType.Name;
                // A registration passes either by resolving to a non-null object while off the WPF
                // list, or by failing for a WPF reason while on that list.
                try
                {
                    Assert.NotNull(container.Resolve(registration.RegisteredType));
                    Assert.DoesNotContain(name, wpfBound);
                    resolved++;
                }
                catch (Exception e) when (!(e is Xunit.Sdk.XunitException))
                {
                    var message = e.ToString();
                    Assert.True(wpfBound.Contains(name), name + " did not resolve: " + message);
                    // Mono names the missing assembly, or (for a method signature with a WPF type) only the signature.
                    Assert.True(message.Contains("PresentationCore") || message.Contains("PresentationFramework")
                                || message.Contains("Could not resolve the signature"), name + ": " + message);
                }
            }

            // A floor on the count keeps the loop from passing when hardly anything resolved.
            Assert.True(resolved >= 25, "resolved " + resolved);
            // IXmlSerializer<DateTime> closes a generic registration skipped in the loop, and it
            // must come back as the wrapper.
            Assert.IsType<XmlSerializerWrapper<DateTime>>(container.Resolve<IXmlSerializer<DateTime>>());
            Assert.NotNull(container.Resolve<SnagitCommonDotNet.Logging.ICommonMessageLogger>());
        }
    }
}
