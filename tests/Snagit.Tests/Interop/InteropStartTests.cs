/*
 * Starts dependencies through the host entry point and checks that one container then serves both
 * the common and the editor types. The host's controllers are registered as fakes before anything
 * is resolved. It shares the static container, so it runs in the serial Container collection.
 */
using EditorDotNet.Utils;
using SnagitCommonDotNet.Outputs;
using TechSmith.DependencyInjection;
using Xunit;

namespace Snagit.Tests
{
    [Collection("Container")]
    public class InteropStartTests
    {
        [Fact]
        public void TheHostsStartRegistersTheCommonAndTheEditorClassesInOneContainer()
        {
            Module1.InitializeDependencies();

            var container = Dependency.DependencyContainer;
            container.RegisterInstance<IOutputController>(new FakeOutputController());
            container.RegisterInstance(HostFake.Of<IEditorStateManagerController>(out _));
            Assert.Equal("OutputInstaller", container.Resolve<IOutputInstallerInterop>().GetType().Name);
            Assert.Same(container.Resolve<EditorStateManager>(), container.Resolve<IEditorStateManagerInterop>());
        }
    }
}
