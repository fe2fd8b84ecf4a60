/*
 * Tests of the onboarding view model against a registry held in a dictionary. MemoryRegistry
 * builds the editor container and replaces its registry with a fake that reads and writes that
 * dictionary. It also fakes the analytics and redirect services so tests can read their recorded
 * calls. Each test then takes OnboardingVm.Instance() and drives it: finishing tutorials, opening
 * the learning center, or picking a tutorial. The class runs in the shared container collection
 * because EditorTestHost.Start replaces the process-wide Dependency.DependencyContainer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EditorDotNet.Onboarding;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace Snagit.Tests
{
    [Collection(EditorContainerCollection.Name)]
    public class EditorOnboardingTests
    {
        /// <summary>The editor's container with the registry kept in memory (RegistryConfig's cached instance reset).</summary>
        internal static Dictionary<object, object> MemoryRegistry(out HostFake analytics, out HostFake redirect)
        {
            var values = new Dictionary<object, object>();
            var container = EditorTestHost.Start();
            // The fake answers by method name. SetValue stores a[1] under key a[0], and GetValue
            // returns the stored value or null for a missing key. Every other call returns null,
            // which HostFake turns into the default for value-type returns. For example,
            // SetValue(BoolItem.OnboardingEnabled, true) makes a later
            // GetValue(BoolItem.OnboardingEnabled) return true.
            container.RegisterInstance(HostFake.Of<IRegistryConfig>(out _, (m, a) =>
            {
                if (m.Name == "SetValue")
                {
                    values[a[0]] = a[1];
                }

                return m.Name == "GetValue" && values.TryGetValue(a[0], out var v) ? v : null;
            }));
            // Nulls RegistryConfig's private static _config by reflection; if that field is
            // renamed, GetField returns null and this line throws NullReferenceException.
            typeof(RegistryConfig).GetField("_config", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Registered again after Start so the test keeps the HostFake objects whose Calls it
            // asserts on.
            container.RegisterInstance(HostFake.Of<ITrackerbirdController>(out analytics));
            container.RegisterInstance(HostFake.Of<IRedirect>(out redirect));
            return values;
        }

        [Fact]
        public void FinishingEveryGettingStartedTutorialCompletesTheSetOnce()
        {
            var registry = MemoryRegistry(out var analytics, out _);
            var onboarding = OnboardingVm.Instance();
            var gettingStarted = onboarding.LearningCenterTabs[0];

            // Four tutorials of the first tab; the assert below shows they are not enough to
            // complete the set on their own.
            foreach (var type in new[] { OnboardingType.InstallSnagit, OnboardingType.Capture, OnboardingType.Markup, OnboardingType.Share })
            {
                onboarding.MarkCompleted(type);
            }

            Assert.False(gettingStarted.IsCompleted);
            onboarding.MarkCompleted(OnboardingType.Record); // buying is not needed
            // The set is marked only by this explicit check, not by MarkCompleted itself.
            onboarding.CheckForCompletedOnboardingSets();

            Assert.True(gettingStarted.IsCompleted);
            Assert.True((bool)registry[BoolItem.OnboardingCompletedGettingStarted]);
            // Single() requires exactly one analytics call in the whole test, so completing the
            // set is reported once; Args[1] carries the event.
            Assert.Equal(TrackerEvent.OnboardingGettingStartedCompleted, analytics.Calls.Single().Args[1]);
            // Only the getting-started flag is written; the What's New set stays untouched.
            Assert.False(registry.ContainsKey(BoolItem.OnboardingCompletedWhatsNew));
        }

        [Fact]
        public void TheLearningCenterOpensByItselfOnlyOnTheFirstRun()
        {
            var registry = MemoryRegistry(out _, out _);
            // Onboarding must be enabled in the registry before Instance() is taken.
            registry[BoolItem.OnboardingEnabled] = true;
            var onboarding = OnboardingVm.Instance();

            // The automatic opening succeeds on the first run, opens the popup and stores an
            // opened count of 1.
            Assert.True(onboarding.ShowLearningCenter(true));
            Assert.True(onboarding.IsPopupOpen);
            Assert.Equal(1, registry[IntItem.OnboardingOpenedCount]);

            onboarding.IsPopupOpen = false;
            // With the count now 1, a second automatic opening is refused even with the popup
            // closed, while a request from the Help menu (false) still opens it.
            Assert.False(onboarding.ShowLearningCenter(true));
            Assert.True(onboarding.ShowLearningCenter(false)); // from the Help menu
        }

        [Fact]
        public void ATutorialOpensItsHelpPageAndCountsAsSeen()
        {
            MemoryRegistry(out _, out var redirect);
            var onboarding = OnboardingVm.Instance();
            // GrabText is looked up in the second tab.
            var grabText = onboarding.LearningCenterTabs[1].Items.First(i => i.OnboardingType == OnboardingType.GrabText);

            onboarding.SelectOnboardingItemCommand.Execute(grabText);

            // Exactly one redirect, whose first argument is the tutorial's help key.
            Assert.Equal("HELP_TUTORIAL_GRABTEXT", redirect.Calls.Single().Args[0]);
            Assert.True(onboarding.OnboardingSeen(OnboardingType.GrabText));
        }
    }
}
