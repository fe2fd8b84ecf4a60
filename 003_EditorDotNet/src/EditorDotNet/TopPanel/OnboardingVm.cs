/*
 * Singleton view model for the onboarding dropdown and its tutorial windows. The private
 * constructor builds the Getting Started and What's New lists and registers every item in a
 * dictionary keyed by OnboardingType, which the public lookup methods use. It also decides from
 * registry values whether to show an attention animation. Selecting an item through
 * SelectOnboardingItemCommand, or calling ShowOnboardingWindow by type, either calls FileBuyNow or
 * replaces any open tutorial window with a new HtmlOnboardingWindow bound to that item. Registry
 * values count dropdown openings and mark which item sets have already been reported as completed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using EditorDotNet.Utils;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel
{
    public class OnboardingVm : ViewModelBase
    {
        /// <summary>
        /// Holds a single tutorial window: a new one closes the previous one first, and each item's
        /// commands close it before acting.
        /// </summary>
        private Window _currentOnboardingWindow;
        /// <summary>
        /// Created lazily by Instance(); because the constructor is private, this is the only
        /// instance the class hands out.
        /// </summary>
        private static OnboardingVm _instance;
        private bool _isPopupOpen;
        private bool _childPopupOpen;
        private bool _attentionAnimationVisible;
        private ObservableCollection<OnboardingItemVm> _gettingStartedItems;
        private ObservableCollection<OnboardingItemVm> _gettingStartedMoreItems;
        private ObservableCollection<OnboardingItemVm> _whatsNewItems;
        private ObservableCollection<OnboardingItemVm> _whatsNewMoreItems;
        /// <summary>
        /// One entry per OnboardingType, filled by CreateItem; Dictionary.Add throws on a repeated
        /// key, so each type can be created only once.
        /// </summary>
        private readonly Dictionary<OnboardingType, OnboardingItemVm> _onboardingItems = new Dictionary<OnboardingType, OnboardingItemVm>();
        private RelayCommand<OnboardingItemVm> _selectOnboardingItemCommand;

        public static OnboardingVm Instance()
        {
            return _instance ?? (_instance = new OnboardingVm());
        }

        private OnboardingVm()
        {
            // The onboarding page configuration and setup is centralized here so it
            // does not get spread across the code base.
            var buyOnboardingItem = CreateItem(OnboardingType.Buy, BoolItem.OnboardingBuy, Resources.OnboardingBuy, null, null, null, Resources.OnboardingBuyDescription);

            // Getting Started section
            const string tutorialsRoot = "/HTML_Content/tutorials/content/";
            // The buy item was created once above and ends both lists; calling CreateItem for Buy
            // a second time would throw, because the dictionary already holds that key.
            GettingStartedItems = new ObservableCollection<OnboardingItemVm>
            {
                CreateItem(OnboardingType.InstallSnagit, BoolItem.OnboardingInstall, Resources.OnboardingInstall, $@"{tutorialsRoot}install_snagit/index.html"),
                CreateItem(OnboardingType.ImageCapture, BoolItem.OnboardingImageCapture, Resources.OnboardingImageCapture, $@"{tutorialsRoot}taking_a_capture/index.html"),
                CreateItem(OnboardingType.Markup, BoolItem.OnboardingMarkup, Resources.OnboardingMarkup, $@"{tutorialsRoot}marking_up_an_image/index.html"),
                CreateItem(OnboardingType.Share, BoolItem.OnboardingShare, Resources.OnboardingShare, $@"{tutorialsRoot}share_a_capture_win/index.html"),
                CreateItem(OnboardingType.Scrolling, BoolItem.OnboardingScrolling, Resources.OnboardingScrolling, $@"{tutorialsRoot}scrolling_capture/index.html"),
                buyOnboardingItem
            };
            // The More lists start empty, and nothing in this class adds to them.
            GettingStartedMoreItems = new ObservableCollection<OnboardingItemVm>();

            // What's New section
            WhatsNewItems = new ObservableCollection<OnboardingItemVm>
            {
                CreateItem(OnboardingType.CreatePreset, BoolItem.OnboardingCreatePreset, Resources.OnboardingCreatePreset, $@"{tutorialsRoot}create_preset_win/index.html"),
                CreateItem(OnboardingType.Panoramic, BoolItem.OnboardingPanoramic, Resources.OnboardingPanoramic, $@"{tutorialsRoot}panoramic_capture/index.html"),
                CreateItem(OnboardingType.Theme, BoolItem.OnboardingTheme, Resources.OnboardingTheme, $@"{tutorialsRoot}change_theme_win/index.html"),
                CreateItem(OnboardingType.Customize, BoolItem.OnboardingCustomize, Resources.OnboardingCustomize, $@"{tutorialsRoot}customize_toolbar/index.html"),
                CreateItem(OnboardingType.Gif, BoolItem.OnboardingGif, Resources.OnboardingGif, $@"{tutorialsRoot}animated_gif/index.html"),
                buyOnboardingItem
            };
            WhatsNewMoreItems = new ObservableCollection<OnboardingItemVm>();

            // IsPopupOpen increments this count on every opening, so a zero here with the version
            // flag set turns the attention animation on and starts watching window activation.
            var totalCount = RegistryConfig.GetValue(IntItem.OnboardingDropdownCount);
            var versionMatch = RegistryConfig.GetValue(BoolItem.OnboardingVersionMatch);
            if (totalCount == 0 && versionMatch)
            {
                AttentionAnimationVisible = true;
                EditorStateManager.Instance().WindowActivated += OnboardingVm_WindowActivated;
            }
        }

        private void OnboardingVm_WindowActivated(object sender, WindowActivatedEventArgs e)
        {
            var totalCount = RegistryConfig.GetValue(IntItem.OnboardingDropdownCount);
            var versionMatch = RegistryConfig.GetValue(BoolItem.OnboardingVersionMatch);
            // The animation is visible only while the window is active and both registry
            // conditions still hold, so deactivating hides it and reactivating shows it again.
            AttentionAnimationVisible = e.Activated && totalCount == 0 && versionMatch ? true : false;
            // Once either condition fails, the handler unsubscribes itself, and later activations
            // no longer touch the animation.
            if (totalCount > 0 || !versionMatch)
            {
                EditorStateManager.Instance().WindowActivated -= OnboardingVm_WindowActivated;
            }
        }

        /// <summary>
        /// Checks if either completed set (getting started, whats new) has been fully
        /// viewed to track the status on Trackerbird one and only one time
        /// </summary>
        public void TrackerbirdOnboardingCheckCompletedSets()
        {
            // The resolved controller may be null; both report calls are null-conditional, while
            // the registry flags are set regardless.
            var trackerbird = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<ITopPanelController>();
            if (!RegistryConfig.GetValue(BoolItem.OnboardingGettingStartedCopmleted))
            {
                // Buy is excluded, so a set counts as complete when every tutorial item in it is
                // checked, and the registry flag then stops the report from repeating; with four
                // of five Getting Started tutorials checked, nothing happens.
                if (GettingStartedItems.Where(i => i.OnboardingType != OnboardingType.Buy).All(i => i.IsChecked))
                {
                    trackerbird?.TrackOnboardingGettingStartedCompleted();
                    RegistryConfig.SetValue(BoolItem.OnboardingGettingStartedCopmleted, true);
                }
            }
            if (!RegistryConfig.GetValue(BoolItem.OnboardingWhatsNewCompleted))
            {
                if (WhatsNewItems.Where(i => i.OnboardingType != OnboardingType.Buy).All(i => i.IsChecked))
                {
                    trackerbird?.TrackOnboardingWhatsNewCompleted();
                    RegistryConfig.SetValue(BoolItem.OnboardingWhatsNewCompleted, true);
                }
            }
        }

        private OnboardingItemVm CreateItem(OnboardingType type, BoolItem regValue, string header, string htmlPath, string videoPath = null, string title = null, string overview = null)
        {
            var item = new OnboardingItemVm(type, regValue)
            {
                Header = header,
                VideoFilePath = videoPath,
                Overview = overview,
                Title = title,
                HtmlDocumentPath = htmlPath
            };
            // The lambdas capture this item, so each item's commands act on that item, and both
            // close the open tutorial window first.
            item.GotItCommand = new RelayCommand(() =>
            {
                _currentOnboardingWindow?.Close();
                OnboardingItemGotIt(item);
            });
            item.LearnMoreCommand = new RelayCommand(() =>
            {
                _currentOnboardingWindow?.Close();
                OnboardingItemLearnMore(item);
            });
            _onboardingItems.Add(type, item);
            return item;
        }

        private void OnboardingItemGotIt(OnboardingItemVm itemVm)
        {
        }

        private void OnboardingItemLearnMore(OnboardingItemVm itemVm)
        {
            var help = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<IHelpController>();
            // InstallSnagit and Buy have no case, so Learn More on them does nothing.
            switch (itemVm.OnboardingType)
            {
                case OnboardingType.ImageCapture:
                    help.HelpTutorialFirstCapture();
                    break;
                case OnboardingType.Markup:
                    help.HelpTutorialMarkup();
                    break;
                case OnboardingType.Share:
                    help.HelpTutorialShare();
                    break;
                case OnboardingType.Scrolling:
                    help.HelpTutorialScrollCapture();
                    break;
                case OnboardingType.CreatePreset:
                    help.HelpTutorialPreset();
                    break;
                case OnboardingType.Panoramic:
                    help.HelpTutorialPanoramicCapture();
                    break;
                case OnboardingType.Theme:
                    help.HelpTutorialTheme();
                    break;
                case OnboardingType.Customize:
                    help.HelpTutorialCustomizeToolbar();
                    break;
                case OnboardingType.Gif:
                    help.HelpTutorialGif();
                    break;
            }
        }

        private void ShowOnboardingWindow(OnboardingItemVm itemVm)
        { 
            var trackerbird = TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<ITopPanelController>();
            // If the dropdown was open, closing it here also clears ChildPopupOpen through the
            // IsPopupOpen setter.
            IsPopupOpen = false;
            // Buy opens no window and only calls FileBuyNow on the resolved controller.
            if (itemVm.OnboardingType == OnboardingType.Buy)
            {
                trackerbird.FileBuyNow();
            }
            else
            {
                // The previous window is closed even when the new item has no HTML path, in which
                // case no window remains open.
                _currentOnboardingWindow?.Close();
                if (!string.IsNullOrEmpty(itemVm.HtmlDocumentPath))
                {
                    _currentOnboardingWindow = new HtmlOnboardingWindow();
                    _currentOnboardingWindow.DataContext = itemVm;
                    ShowWithOwner(_currentOnboardingWindow, DotNetTopPanel.GetViewModel().ParentHandle);
                    // Viewing is reported only when a window was actually shown.
                    trackerbird?.TrackOnboardingTutorialViewed();
                }
            }
        }

        /*
         * Restore the owner of the HtmlOnboardingWindow to "NULL". Only do this AFTER we set the value in the mainWindow
         */
        private void ShowWithOwner(Window window, IntPtr owner)
        {
            WindowInteropHelper windowHelper = new WindowInteropHelper(_currentOnboardingWindow);
            windowHelper.Owner = DotNetTopPanel.GetViewModel().ParentHandle;
            _currentOnboardingWindow.Show();
            windowHelper.Owner = IntPtr.Zero;
        }


        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set
            {
                // SetProperty returns false for an unchanged value, so setting true twice counts
                // only one opening.
                if (!SetProperty(ref _isPopupOpen, value))
                {
                    return;
                }
                if (value)
                {
                    var existingCount = RegistryConfig.GetValue(IntItem.OnboardingDropdownCount);
                    // Example: a stored count of 0 becomes 1 on the first opening, so the
                    // activation handler unsubscribes the next time it runs.
                    RegistryConfig.SetValue(IntItem.OnboardingDropdownCount, existingCount + 1);
                    AttentionAnimationVisible = false;
                }
                else
                {
                    // Closing the dropdown always closes any child popup with it.
                    ChildPopupOpen = false;
                }
            }
        }

        public bool ChildPopupOpen
        {
            get => _childPopupOpen;
            set => SetProperty(ref _childPopupOpen, value);
        }

        public bool AttentionAnimationVisible
        {
            get => _attentionAnimationVisible;
            set => SetProperty(ref _attentionAnimationVisible, value);
        }

        public ObservableCollection<OnboardingItemVm> GettingStartedItems
        {
            get => _gettingStartedItems;
            set => SetProperty(ref _gettingStartedItems, value);
        }

        public ObservableCollection<OnboardingItemVm> GettingStartedMoreItems
        {
            get => _gettingStartedMoreItems;
            set => SetProperty(ref _gettingStartedMoreItems, value);
        }

        public ObservableCollection<OnboardingItemVm> WhatsNewItems
        {
            get => _whatsNewItems;
            set => SetProperty(ref _whatsNewItems, value);
        }

        public ObservableCollection<OnboardingItemVm> WhatsNewMoreItems
        {
            get => _whatsNewMoreItems;
            set => SetProperty(ref _whatsNewMoreItems, value);
        }

        /// <summary>
        /// The method group resolves to the private overload that takes an OnboardingItemVm, so the
        /// command parameter is the item to show.
        /// </summary>
        public RelayCommand<OnboardingItemVm> SelectOnboardingItemCommand => 
            _selectOnboardingItemCommand ?? (_selectOnboardingItemCommand = new RelayCommand<OnboardingItemVm>(ShowOnboardingWindow));

        public bool ShowOnboardingWindow(OnboardingType onboardingType, bool forceReshow = false)
        {
            // Setting forceReshow bypasses both the version check and the already-checked check.
            if (!RegistryConfig.GetValue(BoolItem.OnboardingVersionMatch) && !forceReshow)
            {
                return false;
            }
            if (_onboardingItems.TryGetValue(onboardingType, out var itemVm))
            {
                // Example: a checked Markup item returns false unless forceReshow is true, and an
                // unchecked one is shown and returns true. True is also returned for Buy or for an
                // item with no HTML path, although no window opens then.
                if (!itemVm.IsChecked || forceReshow)
                {
                    ShowOnboardingWindow(itemVm);
                    return true;
                }
            }
            return false;
        }

        public bool OnboardingSeen(OnboardingType onboardingType)
        {
            // A type never created by CreateItem reports false, the same as an unseen one.
            if (_onboardingItems.TryGetValue(onboardingType, out var itemVm))
            {
                return itemVm.IsChecked;
            }
            return false;
        }

        /// <summary>
        /// Refreshes the onboarding items to reflect the value that is living in the registry
        /// </summary>
        public void RefreshCheckedStates()
        {
            foreach (var item in _onboardingItems.Values)
            {
                item.RefreshCheckedState();
            }
        }

        public void MarkCompleted(OnboardingType onboardingType)
        {
            if (_onboardingItems.TryGetValue(onboardingType, out var itemVm))
            {
                // Only unchecked items are written, so an item that is already complete is left
                // untouched.
                if (!itemVm.IsChecked)
                {
                    itemVm.IsChecked = true;
                }
            }
        }
    }
}
