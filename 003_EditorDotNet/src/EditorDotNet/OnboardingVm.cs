/*
 * Drives the onboarding popup: it builds the tutorial items for the Getting Started and What's New
 * lists, opens the tutorial window for a chosen item, and records progress in the registry. Every
 * item is created through CreateItem, which also registers it by type, so the type-based lookups
 * work on the same objects the lists show. Item pages report Got it or Learn more through commands
 * that close the open window and mark the item done. An attention animation stays visible until
 * the popup's registry visit counter rises above zero.
 */
using EditorDotNet.TopPanel;
using EditorDotNet.TopPanel.Menu;
using EditorDotNet.Utils;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static TechSmith.DependencyInjection.Dependency;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet
{
  internal sealed class OnboardingVm : ViewModelBase
  {
    private readonly IRedirect _redirect;
    private readonly IParentWindowWrapper _parentWindowWrapper;
    /// <summary>
    /// Keyed by type; CreateItem uses Add, so creating two items with the same type throws
    /// ArgumentException.
    /// </summary>
    private readonly Dictionary<OnboardingType, OnboardingItemVm> _onboardingItems = new Dictionary<OnboardingType, OnboardingItemVm>();
    /// <summary>
    /// The one tutorial window being tracked; showing another item or pressing a page button closes
    /// it first.
    /// </summary>
    private System.Windows.Window _currentOnboardingWindow;

    private bool _isPopupOpen;
    private int _activeTab;
    private bool _childPopupOpen;
    private bool _attentionAnimationVisible;
    private ObservableCollection<OnboardingItemVm> _gettingStartedItems;
    private ObservableCollection<OnboardingItemVm> _gettingStartedMoreItems;
    private ObservableCollection<OnboardingItemVm> _whatsNewItems;
    private ObservableCollection<OnboardingItemVm> _whatsNewMoreItems;
    private RelayCommand<OnboardingItemVm> _selectOnboardingItemCommand;
    private RelayCommand _showOnboardingPopupCommand;

    public static OnboardingVm Instance()
    {
      return DependencyContainer.Resolve<OnboardingVm>();
    }

    public OnboardingVm(IRedirect redirect, EditorStateManager editorState, IParentWindowWrapper parentWindowWrapper)
    {
      _redirect = redirect;
      _parentWindowWrapper = parentWindowWrapper;
      // Upgrade users start on the second tab (index 1), everyone else on the first.
      ActiveTab = editorState.IsUpgradeUser ? 1 : 0;

      // The buy item has no HTML page; ShowOnboardingWindow handles it by calling the menu
      // controller's FileBuyNow instead of opening a window.
      var buyItem = CreateItem(OnboardingType.Buy, BoolItem.OnboardingBuySeen, SnagitCommonDotNetRes.Resources.OnboardingBuy, htmlPath: null, videoPath: null, title: null, overview: SnagitCommonDotNetRes.Resources.OnboardingBuyDescription);

      // Relative to the site of origin and localized by UI culture. With culture "en-US", the
      // capture item's page is
      // /en-US/HTML_Content/tutorials/content/capture_your_screen/index.html.
      var path = "/" + System.Threading.Thread.CurrentThread.CurrentUICulture.Name + "/HTML_Content/tutorials/content/";
      GettingStartedItems = new ObservableCollection<OnboardingItemVm>
      {
        CreateItem(OnboardingType.InstallSnagit, BoolItem.OnboardingInstallSeen, SnagitCommonDotNetRes.Resources.OnboardingInstall, htmlPath: path + @"install_snagit/index.html"),
        CreateItem(OnboardingType.Capture, BoolItem.OnboardingCaptureSeen, SnagitCommonDotNetRes.Resources.OnboardingCapture, htmlPath: path + @"capture_your_screen/index.html"),
        CreateItem(OnboardingType.Markup, BoolItem.OnboardingMarkupSeen, SnagitCommonDotNetRes.Resources.OnboardingMarkup, htmlPath: path + @"edit_a_capture/index.html"),
        CreateItem(OnboardingType.Share, BoolItem.OnboardingShareSeen, SnagitCommonDotNetRes.Resources.OnboardingShare, htmlPath: path + @"share_your_media/index.html"),
        CreateItem(OnboardingType.Record, BoolItem.OnboardingRecordSeen, SnagitCommonDotNetRes.Resources.OnboardingRecord, htmlPath: path + @"record_your_screen_and_webcam/index.html"),
        buyItem
      };

      GettingStartedMoreItems = new ObservableCollection<OnboardingItemVm>
      {
      };

      WhatsNewItems = new ObservableCollection<OnboardingItemVm>();
      foreach (var item in new List<OnboardingItemVm>
      {
        CreateItem(OnboardingType.PictureInPicture, BoolItem.OnboardingPictureInPictureSeen, SnagitCommonDotNetRes.Resources.OnboardingPictureInPicture, htmlPath: path + @"picture_in_picture/index.html"),
        CreateItem(OnboardingType.ScreenDraw, BoolItem.OnboardingScreenDrawSeen, SnagitCommonDotNetRes.Resources.OnboardingScreenDraw, htmlPath: path + @"screen_draw/index.html"),
        CreateItem(OnboardingType.ShareLink, BoolItem.OnboardingShareLinkSeen, SnagitCommonDotNetRes.Resources.OnboardingShareLink, htmlPath: path + @"share_link/index.html"),
        CreateItem(OnboardingType.Snagx, BoolItem.OnboardingSnagxSeen, SnagitCommonDotNetRes.Resources.OnboardingSnagx, htmlPath: path + @"snagx/index.html"),
        CreateItem(OnboardingType.Cloud, BoolItem.OnboardingCloudSeen, SnagitCommonDotNetRes.Resources.OnboardingCloudLibrary, htmlPath: path + @"cloud_library/index.html"),
      })
      {
        WhatsNewItems.Add(item);
      }

      WhatsNewMoreItems = new ObservableCollection<OnboardingItemVm>();

      // If onboarding is already marked seen but the popup was never opened, the attention
      // animation shows, and each window activation re-evaluates it.
      var openCount = RegistryConfig.GetValue(IntItem.OnboardingPopupVisited);
      var seenOnboarding = RegistryConfig.GetValue(BoolItem.OnboardingSeen);

      if (openCount == 0 && seenOnboarding)
      {
        AttentionAnimationVisible = true;
        _parentWindowWrapper.WindowActivated += OnboardingVm_WindowActivated;
      }
    }

    private void OnboardingVm_WindowActivated(object sender, WindowActivatedEventArgs e)
    {
      // Re-reads the registry on each activation because opening the popup through IsPopupOpen
      // updates the visit counter.
      var openCount = RegistryConfig.GetValue(IntItem.OnboardingPopupVisited);
      var seenOnboarding = RegistryConfig.GetValue(BoolItem.OnboardingSeen);

      // Deactivation hides the animation even when the conditions still hold; the next activation
      // shows it again.
      if (e.Activated && openCount == 0 && seenOnboarding)
      {
        AttentionAnimationVisible = true;
      }
      else
      {
        AttentionAnimationVisible = false;
      }

      // Once the popup has been opened, or onboarding is no longer marked seen, the handler
      // detaches, leaving the animation off.
      if (openCount > 0 || !seenOnboarding)
      {
        _parentWindowWrapper.WindowActivated -= OnboardingVm_WindowActivated;
      }
    }

    /// <summary>
    /// Gated entry point: returns false and shows nothing when onboarding isn't marked seen, the
    /// type has no item, or the item is already checked. forceReshow lifts the first and last
    /// checks but not the unknown-type one.
    /// </summary>
    public bool ShowOnboardingWindow(OnboardingType onboardingType, bool forceReshow = false)
    {
      if (!RegistryConfig.GetValue(BoolItem.OnboardingSeen) && !forceReshow)
        return false;

      if (!_onboardingItems.TryGetValue(onboardingType, out var vm) || (vm.IsChecked && !forceReshow))
        return false;

      ShowOnboardingWindow(vm);
      return true;
    }

    public bool OnboardingSeen(OnboardingType onboardingType)
    {
      // A missing type leaves vm null, so unknown types report false.
      _onboardingItems.TryGetValue(onboardingType, out var vm);
      return vm?.IsChecked ?? false;
    }

    public void RefreshCheckedStates()
    {
      foreach (var item in _onboardingItems.Values)
      {
        item.RefreshCheckedState();
      }
    }

    public void MarkCompleted(OnboardingType onboardingType)
    {
      if (_onboardingItems.TryGetValue(onboardingType, out var vm))
      {
        // Writes the registry only on the first completion, so repeated calls raise no change
        // notice.
        if (!vm.IsChecked)
        {
          vm.IsChecked = true;
        }
      }
    }

    /// <summary>
    /// Reports each list's completion once. When every item except Buy is checked, analytics is
    /// told and a registry flag is set, and later calls then skip that list. The Buy filter only
    /// matters for GettingStartedItems, where that item sits.
    /// </summary>
    public void TrackerbirdOnboardingCheckCompletedSets()
    {
      var analytics = DependencyContainer.Resolve<ITopPanelController>();

      if (!RegistryConfig.GetValue(BoolItem.OnboardingGettingStartedComplete))
      {
        if (GettingStartedItems.Where(i => i.OnboardingType != OnboardingType.Buy).All(i => i.IsChecked))
        {
          analytics?.TrackOnboardingGettingStartedCompleted();
          RegistryConfig.SetValue(BoolItem.OnboardingGettingStartedComplete, true);
        }
      }

      if (!RegistryConfig.GetValue(BoolItem.OnboardingWhatsNewComplete))
      {
        if (WhatsNewItems.Where(i => i.OnboardingType != OnboardingType.Buy).All(i => i.IsChecked))
        {
          analytics?.TrackOnboardingWhatsNewCompleted();
          RegistryConfig.SetValue(BoolItem.OnboardingWhatsNewComplete, true);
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

      // Both commands close the tracked tutorial window and then mark this item completed; the
      // lambdas capture this item, so each page acts on its own topic.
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
      MarkCompleted(itemVm.OnboardingType);
    }

    private void OnboardingItemLearnMore(OnboardingItemVm itemVm)
    {
      // Learn more counts as completing the item, even though the help page opens outside the
      // tutorial.
      MarkCompleted(itemVm.OnboardingType);

      // Maps each type to a help redirect; Share and ShareLink open the same one, and Buy or any
      // unlisted type opens nothing.
      switch (itemVm.OnboardingType)
      {
        case OnboardingType.InstallSnagit:
          _redirect.LaunchHelpRedirect(Redirects.SnagitHelp);
          break;
        case OnboardingType.Capture:
          _redirect.LaunchHelpRedirect(Redirects.HelpTutorialFirstCapture);
          break;
        case OnboardingType.Markup:
          _redirect.LaunchHelpRedirect(Redirects.HelpTutorialMarkup);
          break;
        case OnboardingType.Share:
          _redirect.LaunchHelpRedirect(Redirects.HelpTooltipShare);
          break;
        case OnboardingType.Record:
          _redirect.LaunchHelpRedirect(Redirects.HelpTutorialRecord);
          break;
        case OnboardingType.PictureInPicture:
          _redirect.LaunchHelpRedirect(Redirects.HelpTutorialPictureInPicture);
          break;
        case OnboardingType.ScreenDraw:
          _redirect.LaunchHelpRedirect(Redirects.HelpTutorialScreenDraw);
          break;
        case OnboardingType.ShareLink:
          _redirect.LaunchHelpRedirect(Redirects.HelpTooltipShare);
          break;
        case OnboardingType.Cloud:
          _redirect.LaunchHelpRedirect(Redirects.HelpTutorialCloudLibrary);
          break;
        case OnboardingType.Snagx:
          _redirect.LaunchHelpRedirect(Redirects.HelpTutorialSnagx);
          break;
        case OnboardingType.Buy:
        default:
          break;
      }
    }

    /// <summary>
    /// Shows an item without the seen checks. SelectOnboardingItemCommand calls this overload
    /// directly, so items picked in the popup open whatever their checked state.
    /// </summary>
    private void ShowOnboardingWindow(OnboardingItemVm itemVm)
    {
      var analytics = DependencyContainer.Resolve<ITopPanelController>();
      var menuController = DependencyContainer.Resolve<IEditorMenuController>();
      // If the popup was open, clearing it also clears ChildPopupOpen through the IsPopupOpen
      // setter.
      IsPopupOpen = false;

      if (itemVm.OnboardingType == OnboardingType.Buy)
      { 
        menuController.FileBuyNow();
      }
      else
      {
        // Keeps one tutorial window at a time: any earlier one is closed, even when the new item
        // turns out to have no HTML path.
        _currentOnboardingWindow?.Close();

        if (!string.IsNullOrEmpty(itemVm.HtmlDocumentPath))
        {
          // The item becomes the window's data context, so its paths and commands are reachable
          // from the window's bindings.
          _currentOnboardingWindow = new HtmlOnboardingWindow
          {
            DataContext = itemVm
          };

          var helper = new System.Windows.Interop.WindowInteropHelper(_currentOnboardingWindow);
          // Making the parent window the Win32 owner keeps the tutorial window above it and ties
          // it to the parent's minimize state.
          helper.Owner = DependencyContainer.Resolve<IParentWindowWrapper>().Handle;
          
          _currentOnboardingWindow.ShowInBlurryScaledDPIContext();
          
          // Counts only tutorials actually shown, not Buy clicks.
          analytics?.TrackOnboardingTutorialViewed();
        }
      }
    }

    public bool IsPopupOpen
    {
      get => _isPopupOpen;
      set
      {
        // Side effects run only on a real change, so setting true twice counts one visit.
        if(SetProperty(ref _isPopupOpen, value))
        {
          if (value)
          {
            // Opening re-reads every item's checked state, raises the visit counter (0 becomes 1
            // on the first open) and hides the animation, which later activations then keep off.
            RefreshCheckedStates();
            var count = RegistryConfig.GetValue(IntItem.OnboardingPopupVisited) + 1;
            RegistryConfig.SetValue(IntItem.OnboardingPopupVisited, count);
            AttentionAnimationVisible = false;
          }
          else
            ChildPopupOpen = false;
        }
        
      }
    }

    public int ActiveTab 
    { 
      get => _activeTab;
      set { SetProperty(ref _activeTab, value); }
    }

    public bool ChildPopupOpen
    {
      get => _childPopupOpen;
      set { SetProperty(ref _childPopupOpen, value); }
    }

    public bool AttentionAnimationVisible
    {
      get => _attentionAnimationVisible;
      set { SetProperty(ref _attentionAnimationVisible, value); }
    }

    public ObservableCollection<OnboardingItemVm> GettingStartedItems 
    { 
      get => _gettingStartedItems;
      set{ SetProperty(ref _gettingStartedItems, value); }
    }

    public ObservableCollection<OnboardingItemVm> GettingStartedMoreItems 
    { 
      get => _gettingStartedMoreItems;
      set { SetProperty(ref _gettingStartedMoreItems, value); }
    }

    public ObservableCollection<OnboardingItemVm> WhatsNewItems
    {
      get => _whatsNewItems;
      set { SetProperty(ref _whatsNewItems, value); }
    }

    public ObservableCollection<OnboardingItemVm> WhatsNewMoreItems 
    { 
      get => _whatsNewMoreItems;
      set { SetProperty(ref _whatsNewMoreItems, value); }
    }

    public RelayCommand<OnboardingItemVm> SelectOnboardingItemCommand 
    { 
      get
      {
        // Created on first get and reused; it calls the ungated ShowOnboardingWindow overload.
        return _selectOnboardingItemCommand
          ?? (_selectOnboardingItemCommand = new RelayCommand<OnboardingItemVm>(ShowOnboardingWindow));
      }
    }

    public RelayCommand ShowOnboardingPopupCommand
    {
      get
      {
        // Opening through this command triggers the IsPopupOpen side effects above.
        return _showOnboardingPopupCommand
          ?? (_showOnboardingPopupCommand = new RelayCommand(() => { IsPopupOpen = true; }));
      }
    }
  }  
}
