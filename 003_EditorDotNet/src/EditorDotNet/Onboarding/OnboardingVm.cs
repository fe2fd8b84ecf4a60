/*
 * Builds the learning centre's three tabs of tutorial items in the constructor and indexes every
 * item by its type in _items, which the seen and completion queries use. Opening the popup
 * refreshes each item's checked state and increments an opened counter in the registry. Selecting
 * an item closes the popup and then starts the buy flow, shows the tutorial's local HTML page in a
 * window, or opens its help redirect. MarkCompleted records a tutorial as seen and then records,
 * once each, whether Getting Started or What's New has become complete.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Linq;
using EditorDotNet.TopPanel.Menu;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using static TechSmith.DependencyInjection.Dependency;
using Res = SnagitCommonDotNetRes.Resources;

namespace EditorDotNet.Onboarding
{
    /// <summary>
    /// The learning centre: the tutorials of each tab (getting started, learn, what's new), which of them the user has
    /// seen (kept in the registry), the popup that lists them and the window that shows one.
    /// </summary>
    internal sealed class OnboardingVm : ViewModelBase
    {
        private readonly IRedirect _redirect;
        private readonly ITrackerbirdController _analytics;
        /// <summary>
        /// Filled only by Item during construction. Dictionary.Add throws on a repeated type, so
        /// each OnboardingType can sit in at most one tab. Lookups for a type in no tab return
        /// false instead of throwing.
        /// </summary>
        private readonly Dictionary<OnboardingType, OnboardingItemVm> _items = new Dictionary<OnboardingType, OnboardingItemVm>();
        private LearningCenterTabVm _selectedTab;
        private bool _isPopupOpen;
        private RelayCommand<OnboardingItemVm> _selectOnboardingItemCommand;
        private RelayCommand _showOnboardingPopupCommand;

        public static OnboardingVm Instance() => DependencyContainer.Resolve<OnboardingVm>();

        public OnboardingVm(IRedirect redirect, ITrackerbirdController analytics)
        {
            _redirect = redirect;
            _analytics = analytics;

            LearningCenterTabs = new List<LearningCenterTabVm>
            {
                new LearningCenterTabVm(LearningCenterTabType.GettingStarted, "Getting Started",
                    Item(OnboardingType.InstallSnagit, Res.OnboardingInstall, BoolItem.OnboardingInstallSnagit),
                    Item(OnboardingType.Capture, Res.OnboardingCapture, BoolItem.OnboardingImageCapture),
                    Item(OnboardingType.Markup, Res.OnboardingMarkup, BoolItem.OnboardingMarkup),
                    Item(OnboardingType.Share, Res.OnboardingShare, BoolItem.OnboardingShare),
                    Item(OnboardingType.Record, Res.OnboardingRecord, BoolItem.OnboardingRecord),
                    Item(OnboardingType.Buy, Res.OnboardingBuy, BoolItem.OnboardingBuy)),
                new LearningCenterTabVm(LearningCenterTabType.Learn, "Learn",
                    Item(OnboardingType.GrabText, "Grab text", BoolItem.OnboardingOcr),
                    Item(OnboardingType.SelectAll, "Select all", BoolItem.OnboardingSelectAll)),
                new LearningCenterTabVm(LearningCenterTabType.WhatsNew, "What's New",
                    Item(OnboardingType.GenerativeCamtasiaOnline, "Generate a video in Camtasia Online", BoolItem.OnboardingGenerativeCamtasiaOnline),
                    Item(OnboardingType.StepsToCamtasiaEditor, "Send steps to the Camtasia editor", BoolItem.OnboardingStepsToCamtasiaEditor),
                    Item(OnboardingType.OpenInCamtasiaOnline, "Open in Camtasia Online", BoolItem.OnboardingOpenInCamtasiaOnline))
            };
            // The field is set directly, so no change notification is raised during construction;
            // Getting Started starts selected.
            _selectedTab = LearningCenterTabs[0];
        }

        public IReadOnlyList<LearningCenterTabVm> LearningCenterTabs { get; }

        public LearningCenterTabVm SelectedTab
        {
            get => _selectedTab;
            set => SetProperty(ref _selectedTab, value);
        }

        /// <summary>The learning centre popup (top panel) is open.</summary>
        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set
            {
                // The body runs only when the value actually changes to true. Setting true while
                // already open neither refreshes nor counts, and closing does nothing extra. For
                // example, a stored count of 2 becomes 3 on the next real open.
                if (SetProperty(ref _isPopupOpen, value) && value)
                {
                    RefreshCheckedStates();
                    RegistryConfig.SetValue(IntItem.OnboardingOpenedCount, RegistryConfig.GetValue(IntItem.OnboardingOpenedCount) + 1);
                }
            }
        }

        /// <summary>Opens the learning centre; on the first run only (<paramref name="firstRunOnly"/>) when the user has not seen it yet.</summary>
        public bool ShowLearningCenter(bool firstRunOnly)
        {
            // With firstRunOnly, the method returns false without opening when the centre was
            // already seen or onboarding is disabled. Without firstRunOnly, both flags are
            // ignored. Whenever it proceeds, OnboardingSeen is written true before the popup is
            // opened.
            if (firstRunOnly && (RegistryConfig.GetValue(BoolItem.OnboardingSeen) || !RegistryConfig.GetValue(BoolItem.OnboardingEnabled)))
            {
                return false;
            }

            RegistryConfig.SetValue(BoolItem.OnboardingSeen, true);
            IsPopupOpen = true;
            return true;
        }

        /// <summary>
        /// False for a type that is in no tab.
        /// </summary>
        public bool OnboardingSeen(OnboardingType onboardingType) => _items.TryGetValue(onboardingType, out var item) && item.IsChecked;

        public void MarkCompleted(OnboardingType onboardingType)
        {
            // Only the first transition to seen triggers the completion check; an already-seen or
            // unknown type changes nothing.
            if (_items.TryGetValue(onboardingType, out var item) && !item.IsChecked)
            {
                item.IsChecked = true;
                CheckForCompletedOnboardingSets();
            }
        }

        public void RefreshCheckedStates()
        {
            // Called on every popup open, so each item's checked state is refreshed before the
            // list is shown.
            foreach (var item in _items.Values)
            {
                item.RefreshCheckedState();
            }
        }

        /// <summary>Records (once) that every tutorial of "getting started" or of "what's new" is seen.</summary>
        public void CheckForCompletedOnboardingSets()
        {
            CheckCompleted(LearningCenterTabType.GettingStarted, BoolItem.OnboardingCompletedGettingStarted, TrackerEvent.OnboardingGettingStartedCompleted);
            CheckCompleted(LearningCenterTabType.WhatsNew, BoolItem.OnboardingCompletedWhatsNew, TrackerEvent.OnboardingWhatsNewCompleted);
        }

        private void CheckCompleted(LearningCenterTabType tabType, BoolItem completedValue, TrackerEvent completedEvent)
        {
            // The registry flag is tested first, so a tab already recorded is not re-evaluated and
            // its analytics event is sent at most once. Single throws if the tab type is missing
            // from LearningCenterTabs or listed twice. The Learn tab is never checked for
            // completion.
            if (!RegistryConfig.GetValue(completedValue) && LearningCenterTabs.Single(t => t.TabType == tabType).IsCompleted)
            {
                RegistryConfig.SetValue(completedValue, true);
                _analytics?.TrackEventUnderGroup(TrackerGroup.Onboarding, completedEvent);
            }
        }

        /// <summary>Opens one tutorial: buying goes to the host's buy page, the others to their help page, and the tutorial counts as seen.</summary>
        public RelayCommand<OnboardingItemVm> SelectOnboardingItemCommand =>
            _selectOnboardingItemCommand ?? (_selectOnboardingItemCommand = new RelayCommand<OnboardingItemVm>(item =>
            {
                // The popup closes in every branch, including buy.
                IsPopupOpen = false;
                // Buy returns before the viewed event is tracked, and it is not marked seen here.
                if (item.OnboardingType == OnboardingType.Buy)
                {
                    DependencyContainer.Resolve<IEditorMenuController>().FileBuyNow();
                    return;
                }

                var tutorial = TutorialPage(item.OnboardingType);
                // The local page is used only when its file exists under the program folder. The
                // leading slash is trimmed so Path.Combine does not treat the path as rooted. For
                // example, "/en-US/HTML_Content/tutorials/content/capture_your_screen/index.html"
                // is checked as that path below the program folder. Without the file, the help
                // page opens and the item is marked seen at once.
                if (tutorial != null && File.Exists(Path.Combine(ProgramFolder, tutorial.TrimStart('/'))))
                {
                    // On this path the item stays unseen until the page's got-it or learn-more
                    // command runs.
                    ShowTutorialWindow(item, tutorial);
                }
                else
                {
                    _redirect.LaunchHelpRedirect(HelpRedirect(item.OnboardingType));
                    MarkCompleted(item.OnboardingType);
                }

                // Tracked for both the tutorial window and the help fallback.
                _analytics?.TrackEventUnderGroup(TrackerGroup.Onboarding, TrackerEvent.OnboardingTutorialViewed);
            }));

        public RelayCommand ShowOnboardingPopupCommand =>
            _showOnboardingPopupCommand ?? (_showOnboardingPopupCommand = new RelayCommand(() => IsPopupOpen = true));

        /// <summary>
        /// Falls back to an empty string, so Path.Combine returns the relative path alone and the
        /// existence check runs against the current directory.
        /// </summary>
        private static string ProgramFolder => Path.GetDirectoryName(typeof(OnboardingVm).Assembly.Location) ?? string.Empty;

        /// <summary>
        /// The tutorial page shipped beside the program for a tutorial ("/&lt;culture&gt;/HTML_Content/tutorials/content/…/index.html",
        /// a site-of-origin path), or null when the tutorial has none.
        /// </summary>
        internal static string TutorialPage(OnboardingType onboardingType)
        {
            string folder;
            switch (onboardingType)
            {
                case OnboardingType.InstallSnagit: folder = "install_snagit"; break;
                case OnboardingType.Capture: folder = "capture_your_screen"; break;
                case OnboardingType.Markup: folder = "edit_a_capture"; break;
                case OnboardingType.Share: folder = "share_your_media"; break;
                case OnboardingType.Record: folder = "record_your_screen_and_webcam"; break;
                default: return null;
            }

            // The culture segment comes from the current thread's UI culture. For example, Record
            // under en-US gives
            // "/en-US/HTML_Content/tutorials/content/record_your_screen_and_webcam/index.html". A
            // culture with no shipped file falls back to help through the existence check.
            return "/" + Thread.CurrentThread.CurrentUICulture.Name + "/HTML_Content/tutorials/content/" + folder + "/index.html";
        }

        /// <summary>Shows a tutorial page in its window; "got it" and "learn more" in the page close it and mark the tutorial seen.</summary>
        private void ShowTutorialWindow(OnboardingItemVm item, string tutorialPage)
        {
            var window = new HtmlOnboardingWindow { DataContext = item };
            // Learn more opens the same help redirect that the fallback path in the select command
            // uses.
            Microsoft.Xaml.Behaviors.Interaction.GetBehaviors(window.Browser).Add(new OnboardingBrowserViewBehavior
            {
                DocumentPath = tutorialPage,
                GotItCommand = new RelayCommand(() => { window.Close(); MarkCompleted(item.OnboardingType); }),
                LearnMoreCommand = new RelayCommand(() =>
                {
                    window.Close();
                    MarkCompleted(item.OnboardingType);
                    _redirect.LaunchHelpRedirect(HelpRedirect(item.OnboardingType));
                })
            });
            // Makes the host's window the owner of the tutorial window.
            new System.Windows.Interop.WindowInteropHelper(window).Owner = DependencyContainer.Resolve<IParentWindowWrapper>().Handle;
            window.ShowInBlurryScaledDPIContext();
        }

        internal static string HelpRedirect(OnboardingType onboardingType)
        {
            // InstallSnagit, Buy and any unlisted type fall to the general help page; the three
            // What's New items share one redirect.
            switch (onboardingType)
            {
                case OnboardingType.Capture:
                    return Redirects.HelpTutorialFirstCapture;
                case OnboardingType.Markup:
                    return Redirects.HelpTutorialMarkup;
                case OnboardingType.Share:
                    return Redirects.HelpTutorialShare;
                case OnboardingType.Record:
                    return Redirects.HelpTutorialRecord;
                case OnboardingType.GrabText:
                    return Redirects.HelpTutorialGrabText;
                case OnboardingType.SelectAll:
                    return Redirects.HelpTutorialSelectAll;
                case OnboardingType.GenerativeCamtasiaOnline:
                case OnboardingType.StepsToCamtasiaEditor:
                case OnboardingType.OpenInCamtasiaOnline:
                    return Redirects.HelpWhatsNew;
                default:
                    return Redirects.SnagitHelp;
            }
        }

        private OnboardingItemVm Item(OnboardingType type, string title, BoolItem seenValue)
        {
            // The same instance goes to both _items and the tab, so marking it checked through
            // MarkCompleted also changes that tab's IsCompleted.
            var item = new OnboardingItemVm(type, title, seenValue);
            _items.Add(type, item);
            return item;
        }
    }
}
