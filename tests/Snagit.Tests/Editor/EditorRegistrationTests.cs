/*
 * Tests of the editor's container registrations. Every interface in the editor assembly whose name
 * ends in "Interop" must resolve, and several resolve to specific classes. EditorStateManager
 * derives its flags and change notifications from the view and side panel it is given.
 * RegisterDependencyResolutions registers a class carrying several DependencyResolution attributes
 * as one instance under each listed type. Every test builds a new container through
 * EditorTestHost.Start.
 */
using System;
using System.Linq;
using EditorDotNet;
using EditorDotNet.Translation;
using EditorDotNet.Utils;
using EditorDotNet.Utils.DeepLink;
using Xunit;

namespace Snagit.Tests
{
    [Collection(EditorContainerCollection.Name)]
    public class EditorRegistrationTests
    {
        [Fact]
        public void RegistrationResolvesEveryInteropItCanWithoutWpf()
        {
            var container = EditorTestHost.Start();
            // A type registered more than once appears in Registrations once per registration;
            // Distinct keeps one.
            var interops = container.UnityContainer.Registrations
                .Select(r => r.RegisteredType)
                .Where(t => t.IsInterface && t.Name.EndsWith("Interop") && t.Assembly == typeof(EditorDependencyInjection).Assembly)
                .Distinct()
                .ToList();

            // TryResolve gives null on success or the exception. On Unix, a failure whose
            // exception chain shows missing WPF assemblies is forgiven. Any other failure becomes
            // "TypeName: base message".
            var failures = interops
                .Select(t => (Type: t, Error: TryResolve(container, t)))
                .Where(r => r.Error != null && !(Environment.OSVersion.Platform == PlatformID.Unix && EditorTestHost.NeedsWpf(r.Error)))
                .Select(r => r.Type.Name + ": " + r.Error.GetBaseException().Message)
                .ToList();

            // The message joins every failure on its own line, so one run reports all the interops
            // that fail.
            Assert.True(failures.Count == 0, string.Join("\n", failures));
            Assert.Contains(typeof(IDeepLinkInterop), interops);
            Assert.IsType<EditorStateManager>(container.Resolve<IEditorStateManagerInterop>());
            // The class and its interface give the same object, so EditorStateManager is held as
            // one instance.
            Assert.Same(container.Resolve<EditorStateManager>(), container.Resolve<IEditorStateManagerInterop>());
            Assert.IsType<DeepLinkHandler>(container.Resolve<IDeepLinkInterop>());
            Assert.IsType<TranslationInterop>(container.Resolve<ITranslationInterop>());
            Assert.IsType<ParentWindowWrapper>(container.Resolve<SnagitCommonDotNet.Utilities.IParentWindowWrapper>());
        }

        [Fact]
        public void EditorStateDerivesItsFlagsFromTheHostState()
        {
            var state = (EditorStateManager)EditorTestHost.Start().Resolve<IEditorStateManagerInterop>();
            var changed = new System.Collections.Generic.List<string>();
            state.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            state.CurrentView = ViewType.VideoView;
            state.SidePanelVisibility = SidePanelState.EffectsVisible;
            // Arguments run alpha, red, green, blue: 255, 1, 2, 3 become "#FF010203".
            state.UpdateEditorBackgroundColor(255, 1, 2, 3);

            Assert.True(state.IsVideoView && state.HasView && state.EffectsAreVisible);
            Assert.False(state.IsImageView);
            // HasView is raised even though only CurrentView and the side panel were set.
            Assert.Contains(nameof(EditorStateManager.HasView), changed);
            Assert.Equal("#FF010203", state.EditorBackgroundColor.ToString());
        }

        /// <summary>
        /// Empty interfaces used only as keys for the attributes below.
        /// </summary>
        public interface IHostCalled { }
        public interface IAlsoHostCalled { }

        /// <summary>
        /// Three attributes, so the class should be registered under three types.
        /// </summary>
        [CodeGeneration.Classification.DependencyResolution(typeof(IHostCalled))]
        [CodeGeneration.Classification.DependencyResolution(typeof(IAlsoHostCalled))]
        [CodeGeneration.Classification.DependencyResolution(typeof(MarkedForResolution))]
        public sealed class MarkedForResolution : IHostCalled, IAlsoHostCalled { }

        [Fact]
        public void ClassesMarkedDependencyResolutionAreOneInstanceUnderEachType()
        {
            var container = EditorTestHost.Start();
            // Scans this test assembly, where MarkedForResolution is declared.
            EditorDependencyInjection.RegisterDependencyResolutions(container, typeof(MarkedForResolution).Assembly);

            var first = container.Resolve<IHostCalled>();
            Assert.IsType<MarkedForResolution>(first);
            // One instance is shared under both interfaces and the class itself.
            Assert.Same(first, container.Resolve<IAlsoHostCalled>());
            Assert.Same(first, container.Resolve<MarkedForResolution>());
        }

        /// <summary>
        /// Catches every exception so one failing interface does not stop the scan over the rest.
        /// </summary>
        private static Exception TryResolve(TechSmith.DependencyInjection.IDependencyContainer container, Type type)
        {
            try
            {
                container.Resolve(type);
                return null;
            }
            catch (Exception e)
            {
                return e;
            }
        }
    }
}
