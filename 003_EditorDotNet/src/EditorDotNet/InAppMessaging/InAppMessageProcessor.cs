/*
 * Keeps a queue of in-app messages that arrive as JSON text from a tracking controller, validates
 * them, and shows at most one banner and one popup in the editor window at a time. A timer calls a
 * server sync every 10.5 minutes, and a successful sync drains all pending messages into the
 * shared `_messages` list. `ShowMessages`, called after retrieval or when the editor window is
 * activated after `SetInitialized`, removes the best message for each location and hands it to the
 * banner view model or to a new popup window. A message flagged as a custom toolbar is not queued:
 * its data is loaded as the tools configuration. Pending messages and the banner on screen are
 * written to a cache file on `Dispose`, and the constructor reads them back, dropping expired or
 * invalid entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using EditorDotNet.Options;
using EditorDotNet.ToolsManager;
using EditorDotNet.Utils;
using Newtonsoft.Json.Linq;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using ToolsManager;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;

namespace EditorDotNet.InAppMessaging
{
    internal sealed class InAppMessageProcessor : IInAppMessageProcessor, IInAppMessagingInterop, IDisposable
    {
        #region private constants
        /// <summary>
        /// Banner background used when a banner message has no "color" key or the key is null.
        /// </summary>
        private static readonly Color SnagitBlue = Color.FromRgb(68, 140, 203);

        /// <summary>
        /// JSON keys read from each message; `MessageText` and `ButtonText` share the key "text",
        /// and `ButtonData` and `ToolsData` share "data".
        /// </summary>
        private const string MessageText = "text";
        private const string BannerColor = "color";
        private const string MessagePriority = "priority";
        private const string MessageExpiration = "expiration";
        private const string MessageReceived = "received";
        private const string MessageType = "messagetype";
        private const string MessageLocation = "location";
        private const string MessageUrl = "url";
        private const string MessageWidth = "width";
        private const string MessageHeight = "height";
        private const string ButtonList = "buttons";
        private const string ButtonText = "text";
        private const string ButtonAction = "actiontype";
        private const string ButtonData = "data";
        private const string ToolsData = "data";
        /// <summary>
        /// Both the "received" stamp and the "expiration" value must match this month-day-year,
        /// 24-hour pattern exactly, parsed with the invariant culture.
        /// </summary>
        private const string DateTimeFormat = "MM-dd-yyyy HH:mm:ss";

        /// <summary>
        /// Values of a button's "actiontype" that `CreateButton` matches; "url" here is an action
        /// value, not the popup's "url" key.
        /// </summary>
        private const string SwitchToMoveTool = "movetool";
        private const string SwitchToSmartMoveTool = "smartmove";
        private const string SwitchToStepTool = "steptool";
        private const string SwitchToSelectionTool = "selectiontool";
        private const string RunGrabText = "grabtext";
        private const string NavigateToUrl = "url";
        private const string SwitchToToolAction = "switchtool";

        /// <summary>
        /// A message with no "messagetype" key is treated as promotional when the user's preference
        /// is applied.
        /// </summary>
        private const string MessageTypePromotional = "promotional";
        private const string MessageLocationBanner = "banner";
        private const string MessageLocationPopup = "popup";

        private const string InAppMessagingCacheFileName = "InAppMessages.json";
        #endregion

        private readonly ITrackerbirdController _trackerbirdController;
        private readonly IToolSwitcher _toolSwitcher;
        private readonly IRegistryConfig _registryConfig;
        private readonly IOcr _ocr;
        private readonly IPaintControlPropertiesController _paintPropertiesController;
        private readonly IToolsManagerController _toolsManagerController;
        private readonly IToolsManagerInterop _toolsManagerInterop;
        private readonly IParentWindowWrapper _parentWindowWrapper;
        private readonly EditorStateManager _editorState;
        private readonly OptionsDialogVm _editorOptions;
        private readonly ISettingsSerializer<List<JObject>> _inAppMessageSerializer;
        private readonly ICommonMessageLogger _messageLogger;

        private readonly InAppMessagingBannerViewModel _inAppMessagingBannerVm;
        private readonly InAppMessagingPopupViewModel _inAppMessagingPopupVm;

        /// <summary>
        /// Pending messages for both locations; retrieval and popping take a lock on this list
        /// before changing it.
        /// </summary>
        private readonly List<JObject> _messages;
        /// <summary>
        /// The banner message currently on screen, kept so that `WriteCachedMessages` can put it
        /// back in the cache; cleared when the banner is closed or fails to show.
        /// </summary>
        private JObject _bannerMessage;

        /// <summary>
        /// Delay awaited before each single retrieval; with the default of one second, draining
        /// five queued messages takes about six seconds, counting the final empty read.
        /// </summary>
        private TimeSpan _timeBetweenMessageRetrievals = TimeSpan.FromSeconds(1);
        /// <summary>
        /// 10.5 minutes gives a timer interval of 630,000 ms.
        /// </summary>
        private readonly TimeSpan _timeBetweenMessageChecks = TimeSpan.FromMinutes(10.5);
        private readonly System.Timers.Timer _messageRetrievalTimer;

        private readonly TimeSpan _maxTimeBetweenSyncs = TimeSpan.FromDays(1);
        /// <summary>
        /// Starts at construction time, so a forced sync is first requested only once more than a
        /// day has passed.
        /// </summary>
        private DateTime _lastSyncTime = DateTime.Now;

        /// <summary>
        /// Until `SetInitialized` is called, window activation does not show messages.
        /// </summary>
        private bool _initialized;

        public InAppMessageProcessor(ITrackerbirdController trackerbirdController, IToolSwitcher toolSwitcher,
            IRegistryConfig registryConfig, IOcr ocr, IPaintControlPropertiesController paintPropertiesController,
            ISnagitPaths snagitPaths, IToolsManagerController toolsManagerController,
            IToolsManagerInterop toolsManagerInterop, IParentWindowWrapper parentWindowWrapper,
            EditorStateManager editorState, OptionsDialogVm editorOptions,
            ISettingsSerializer<List<JObject>> inAppMessageSerializer, ICommonMessageLogger messageLogger)
        {
            // Both view models start hidden, so the first `ShowMessages` finds both slots free.
            _inAppMessagingBannerVm = new InAppMessagingBannerViewModel()
            { 
                IsVisible = false
            };
            _inAppMessagingPopupVm = new InAppMessagingPopupViewModel()
            {
                IsVisible = false
            };

            _trackerbirdController = trackerbirdController;
            _toolSwitcher = toolSwitcher;
            _registryConfig = registryConfig;
            _ocr = ocr;
            _paintPropertiesController = paintPropertiesController;
            _toolsManagerController = toolsManagerController;
            _toolsManagerInterop = toolsManagerInterop;
            _parentWindowWrapper = parentWindowWrapper;
            _editorState = editorState;
            _editorOptions = editorOptions;
            _inAppMessageSerializer = inAppMessageSerializer;
            _messageLogger = messageLogger;

            _parentWindowWrapper.WindowActivated += OnEditorActivated;

            _messages = new List<JObject>();
            _bannerMessage = null;

            _messageRetrievalTimer = new System.Timers.Timer(_timeBetweenMessageChecks.TotalMilliseconds);
            // `System.Timers.Timer` raises Elapsed on a thread-pool thread, so the check and any
            // message display start off the UI thread; the first tick comes one full interval
            // after construction.
            _messageRetrievalTimer.Elapsed += (sender, args) => CheckForMessagesAsync();
            _messageRetrievalTimer.Start();

            // Cached messages are loaded into the same list the timer fills; the timer's first
            // tick is 10.5 minutes later.
            LoadCachedMessages();
        }

        ~InAppMessageProcessor()
        {
            // The finalizer passes false, so the timer is not stopped and the cache is not written
            // unless `Dispose` was called explicitly.
            Dispose(false);
        }

        public void SetTimeBetweenMessageRetrievals(TimeSpan timeSpan)
        {
            _timeBetweenMessageRetrievals = timeSpan;
        }

        private void OnEditorActivated(object sender, WindowActivatedEventArgs e)
        {
            // Only an activation (not a deactivation) after initialization tries to show queued
            // messages.
            if (_initialized && e.Activated)
            {
                ShowMessages();
            }
        }

        public void ShowMessages()
        {
            // popups must be shown after the editor is the foregrounded window
            if (_parentWindowWrapper.IsActive && _parentWindowWrapper.IsWindowForegroundedAndVisible() && _editorState.VideoFromImages.IsActive == false)
            {
                // A slot that is already showing something is left alone, so each call shows at
                // most one new banner and one new popup.
                if (_inAppMessagingBannerVm.IsVisible == false)
                {
                    ShowMessageAsync(PopHighestPriorityWantedMessage(MessageLocationBanner));
                }
                if (_inAppMessagingPopupVm.IsVisible == false)
                {
                    ShowMessageAsync(PopHighestPriorityWantedMessage(MessageLocationPopup));
                }
            }
        }

        public void SetInitialized()
        {
            _initialized = true;
        }

        public async void CheckForMessagesFromServer()
        {
            await CheckForMessagesFromServerAsync();
        }

        public async Task CheckForMessagesFromServerAsync()
        {
            // A registry value of 0 skips both retrieval and display;
            // `PopHighestPriorityWantedMessage` reads the same value as an
            // `InAppNotificationBannerPreference`.
            if (_registryConfig.GetValue(IntItem.disableInAppMessaging) == 0)
            {
                return;
            }
            await RetrieveAllMessagesAsync();
            ShowMessages();
        }

        private async Task RetrieveAllMessagesAsync()
        {
            // Reads messages one at a time until a read returns null; a toolbar message, an
            // invalid or expired one, or a parse failure also returns null and so ends this round.
            while (true)
            {
                var message = await RetrieveNextMessageAsync();
                if (message == null)
                {
                    break;
                }
                lock (_messages)
                {
                    _messages.Add(message);
                }
            }
        }

        /// <summary>
        /// Turns the string back into bytes with the system default encoding and decodes those
        /// bytes as UTF-8; for example, with a Windows-1252 default, the two characters "Ã©" become
        /// bytes C3 A9, which decode to "é".
        /// </summary>
        private static string EncodingToUtf8(string stringNotEncoded)
        {
            var utf8Bytes = Encoding.Default.GetBytes(stringNotEncoded);
            return Encoding.UTF8.GetString(utf8Bytes);
        }

        private async Task<JObject> RetrieveNextMessageAsync()
        {
            // The wait comes before every read, including the last one that finds the queue empty.
            await WaitForTimeAsync(_timeBetweenMessageRetrievals);
            var messageText = _trackerbirdController.GetNextManualReachOutMessage();
            if (string.IsNullOrEmpty(messageText))
            {
                return null;
            }
            try
            {
                // Only the first 16 characters of the payload are logged, followed by "...".
                _messageLogger?.LogInfo("Message received. Parse: " + (messageText.Length <= 16 ? messageText : messageText.Substring(0, 16)) + "...");
                var messageJObject = JObject.Parse(messageText);

                // A custom toolbar payload is consumed here and never queued, whether or not it is
                // applied.
                if (IsValidCustomToolbarJson(messageJObject))
                {
                    if (_registryConfig.GetValue(BoolItem.defaultToolConfigDownloaded))
                    {
                        // The new tools configuration is loaded synchronously on the UI
                        // dispatcher, and only when `defaultToolConfigDownloaded` is set.
                        Application.Current.Dispatcher?.Invoke(new Action(() =>
                        {
                            var newDefaultToolConfig = messageJObject["data"].Value<string>();
                            if (!string.IsNullOrEmpty(newDefaultToolConfig))
                            {
                                _toolsManagerInterop.LoadToolsConfig(newDefaultToolConfig);
                            }
                        }));
                    }
                    return null;
                }

                // The receive time is stamped before validation because validation and priority
                // ties depend on it; if the payload already has a "received" key, `JObject.Add`
                // throws, and the catch logs it and returns null.
                messageJObject.Add(MessageReceived, DateTime.Now.ToString(DateTimeFormat));
                return IsValidInAppMessagingJson(messageJObject) ? messageJObject : null;
            }
            catch (Exception ex)
            {
                _messageLogger?.LogException(ex);
            }
            return null;
        }

        /// <summary>
        /// Requires "location" and "priority", a parsable "received" and "expiration", an
        /// expiration not yet passed, and the fields each location needs; also reused on cached
        /// messages at load time.
        /// </summary>
        private bool IsValidInAppMessagingJson(JObject jObject)
        {
            if (jObject[MessageLocation] == null ||
                jObject[MessagePriority] == null)
            {
                return false;
            }
            if (DateTime.TryParseExact(jObject.Value<string>(MessageReceived), DateTimeFormat,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out _) == false)
            {
                _messageLogger?.LogError("in-app message invalid: 'received'");
                return false;
            }
            if (DateTime.TryParseExact(jObject.Value<string>(MessageExpiration), DateTimeFormat,
                CultureInfo.InvariantCulture, DateTimeStyles.None, out var expiration) == false)
            {
                _messageLogger?.LogError("in-app message invalid: 'expiration'");
                return false;
            }
            // Expiry is compared against local time, so a cached message that has expired since
            // the last run is dropped by `LoadCachedMessages`.
            if (DateTime.Now > expiration)
            {
                _messageLogger?.LogWarning("in-app message: expired");
                return false;
            }

            if (jObject[MessageLocation].Value<string>() == MessageLocationBanner)
            {
                if (jObject["text"] == null)
                {
                    return false;
                }
                // A banner without a "buttons" key passes; with buttons, every one must have text,
                // actiontype and data, or the whole message is rejected.
                foreach (var button in jObject[ButtonList] ?? Enumerable.Empty<JToken>())
                {
                    if (button["text"] == null ||
                        button[ButtonAction] == null ||
                        button["data"] == null)
                    {
                        return false;
                    }
                }
            }
            else if (jObject[MessageLocation].Value<string>() == MessageLocationPopup)
            {
                if (jObject["url"] == null ||
                    jObject[MessageWidth] == null ||
                    jObject[MessageHeight] == null)
                {
                    return false;
                }
            }
            else
            {
                // Any location other than banner or popup is rejected.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both conditions must hold: "messagetype" equal to "customtoolbar" (case-sensitive) and a
        /// "data" string containing "ToolsData".
        /// </summary>
        private static bool IsValidCustomToolbarJson(JObject jObject)
        {
            if (jObject?[MessageType] == null || jObject["data"] == null)
            {
                return false;
            }
            return jObject[MessageType].Value<string>().Equals("customtoolbar") &&
                   jObject["data"].Value<string>().Contains("ToolsData");
        }

        private JObject PopHighestPriorityWantedMessage(string messageLocation)
        {
            // The lock covers the whole try/catch, so the catch also runs while holding the list
            // lock.
            lock (_messages)
            try
            {
                var typeFilteredMessages = _messages.Where(x => x[MessageLocation].Value<string>() == messageLocation).ToList();

                // `typeFilteredMessages` is computed once, so the loop really ends when
                // `GetHighestPriorityMessage` finds no message left for this location.
                while (typeFilteredMessages.Any() && GetHighestPriorityMessage(messageLocation) is JObject jMessage)
                {
                    var messageType = MessageTypePromotional;
                    if (jMessage[MessageType] != null)
                    {
                        messageType = jMessage[MessageType].Value<string>();
                    }
                    // The preference is read again on every pass, so a change takes effect the
                    // next time messages are shown.
                    switch ((InAppNotificationBannerPreference)_registryConfig.GetValue(IntItem.disableInAppMessaging))
                    {
                        case InAppNotificationBannerPreference.ShowNone:
                            // ShowNone empties the queue for both locations, not only the one
                            // asked for.
                            _messages.Clear();
                            return null;
                        // Under ShowTips a promotional message is discarded and the loop tries the
                        // next best one; a non-promotional message fails this guard and falls to
                        // the default branch, which returns it.
                        case InAppNotificationBannerPreference.ShowTips when messageType == MessageTypePromotional:
                            _messages.Remove(jMessage);
                            break;
                        // ShowTipsAndPromotions and any unknown value remove and return the best
                        // message.
                        case InAppNotificationBannerPreference.ShowTipsAndPromotions:
                        default:
                            _messages.Remove(jMessage);
                            return jMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                _messageLogger?.LogException(ex);
                // Any failure, such as a message whose "priority" is not an integer, drops every
                // pending message.
                _messages.Clear();
            }

            return null;
        }

        /// <summary>
        /// Must be called while holding the `_messages` lock; invalid dates or priorities throw to
        /// the caller.
        /// </summary>
        private JObject GetHighestPriorityMessage(string messageLocation)
        {
            var typeFilteredMessages = _messages.Where(x => x[MessageLocation].Value<string>() == messageLocation).ToList();
            if (!typeFilteredMessages.Any())
            {
                return null;
            }
            // Picks the highest priority, then the latest receive time; for priorities 2, 5 and 5
            // received at 10:00 and 10:05, the priority-5 message from 10:05 wins, and among exact
            // ties the earliest in list order is chosen.
            var highestPriority = typeFilteredMessages.Max(x => x[MessagePriority].Value<int>());
            var highestPriorityMessages = typeFilteredMessages.Where(x => x[MessagePriority].Value<int>() == highestPriority).ToList();
            var mostRecentDateTime = highestPriorityMessages.Max(x => ParseDate(x[MessageReceived].Value<string>()));
            var mostRecentMessages = highestPriorityMessages.Where(x => ParseDate(x[MessageReceived].Value<string>()) == mostRecentDateTime).ToList();
            return mostRecentMessages.Any() ? mostRecentMessages.ElementAt(0) : null;
        }

        private static DateTime ParseDate(string date)
        {
            return DateTime.ParseExact(date, DateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        private static async Task WaitForTimeAsync(TimeSpan time)
        {
            // A zero wait returns without awaiting, so the caller continues synchronously.
            if (time == TimeSpan.Zero)
            {
                return;
            }
            await Task.Delay(time);
        }

        private async void CheckForMessagesAsync()
        {
            // A forced sync is requested when more than one day has passed since the last
            // successful sync; otherwise the controller decides.
            var timeElapsedSinceLastSync = DateTime.Now - _lastSyncTime;
            var isTimeForSync = timeElapsedSinceLastSync > _maxTimeBetweenSyncs;
            var hasSynced = _trackerbirdController.SyncWithServer(isTimeForSync);
            if (hasSynced)
            {
                // Messages are fetched only after a sync that reports success, and the sync time
                // advances only then.
                _lastSyncTime = DateTime.Now;
                await CheckForMessagesFromServerAsync();
            }
        }

        /// <summary>
        /// Runs as fire-and-forget; exceptions from showing are logged rather than reaching the
        /// caller.
        /// </summary>
        private async void ShowMessageAsync(JObject jsonMessage, TimeSpan waitTime = default)
        {
            if (jsonMessage == null)
            {
                return;
            }
            await WaitForTimeAsync(waitTime);

            try
            {
                var messageLocation = jsonMessage[MessageLocation].Value<string>();
                if (messageLocation == MessageLocationBanner)
                {
                    // The banner is filled on whatever thread called in, while the popup creates a
                    // window and is therefore marshalled to the UI dispatcher.
                    ShowBanner(jsonMessage);
                }
                else if (messageLocation == MessageLocationPopup)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() => ShowPopup(jsonMessage)));
                }
                else
                {
                    throw new InvalidDataException("Revulytics in-app message is not a banner or popup");
                }
            }
            catch (Exception ex)
            {
                _messageLogger?.LogException(ex);
            }
        }

        private void ShowBanner(JObject jsonMessage)
        {
            try
            {
                // Recorded before filling the view model; the catch clears it again if any step
                // fails.
                _bannerMessage = jsonMessage;

                _inAppMessagingBannerVm.BannerMessage = EncodingToUtf8(jsonMessage["text"].Value<string>());
                // `ColorConverter` accepts named colors and hex strings; an unparsable value
                // throws, and the catch hides the banner.
                var color = jsonMessage[BannerColor] == null ? (Color?)null : (Color?)ColorConverter.ConvertFromString(jsonMessage[BannerColor].Value<string>());
                _inAppMessagingBannerVm.BannerColor = color ?? SnagitBlue;

                var buttons = new ObservableCollection<ButtonVm>();
                // Buttons with an unrecognized actiontype come back null from `CreateButton` and
                // are skipped, so the banner shows with the remaining buttons.
                foreach (var button in jsonMessage[ButtonList]?.Select(CreateButton).Where(buttonVm => buttonVm != null) ?? Enumerable.Empty<ButtonVm>())
                {
                    buttons.Add(button);
                }
                _inAppMessagingBannerVm.Buttons = buttons;
                
                // Closing through the command also clears `_bannerMessage`, so a closed banner is
                // not written back to the cache.
                _inAppMessagingBannerVm.CloseMessageCommand = new RelayCommand(CloseBanner);
                _inAppMessagingBannerVm.IsVisible = true;
            }
            catch (Exception ex)
            {
                _messageLogger?.LogException(ex);
                _inAppMessagingBannerVm.IsVisible = false;
                _bannerMessage = null;
            }
        }

        private void ShowPopup(JObject jsonMessage)
        {
            try
            {
                // Never show the popup if the user does not intend to be in snagit. Create
                //  the popup when the user is ready.
                if (_parentWindowWrapper.IsActive && _parentWindowWrapper.IsWindowForegroundedAndVisible())
                {
                    // Foreground and active state are checked again on the UI thread; if they no
                    // longer hold, the popped message is not shown and is not returned to the
                    // queue.
                    _inAppMessagingPopupVm.PopupUrl = new Uri(EncodingToUtf8(jsonMessage["url"].Value<string>()));
                    _inAppMessagingPopupVm.IsVisible = true;
                    _inAppMessagingPopupVm.PopupWidth = jsonMessage[MessageWidth].Value<int>();
                    _inAppMessagingPopupVm.PopupHeight = jsonMessage[MessageHeight].Value<int>();
                    _inAppMessagingPopupVm.CloseMessageCommand = new RelayCommand(ClosePopup);
                    _inAppMessagingPopupVm.OpenNotificationSettingsCommand = new RelayCommand(OpenNotificationSettings);

                    var ipop = new InAppMessagingPopup(_inAppMessagingPopupVm);
                    // Setting the owner by handle ties the popup window to the editor window.
                    new WindowInteropHelper(ipop).Owner = _parentWindowWrapper.Handle;
                    // The view model's `WebView2Installed` flag decides between a normal `Show`
                    // and the `ShowInBlurryScaledDPIContext` extension.
                    if (_inAppMessagingPopupVm.WebView2Installed)
                    {
                        ipop.Show();
                    }
                    else
                    {
                        ipop.ShowInBlurryScaledDPIContext();
                    }
                }
            }
            catch (Exception ex)
            {
                _messageLogger?.LogException(ex);
                _inAppMessagingPopupVm.IsVisible = false;
            }
        }

        /// <summary>
        /// Maps the button's actiontype to a command and optional parameter; an unknown action
        /// returns null so the caller drops the button.
        /// </summary>
        private ButtonVm CreateButton(JToken buttonJToken)
        {
            var buttonVm = new ButtonVm
            {
                Text = EncodingToUtf8(buttonJToken["text"].Value<string>())
            };

            switch (buttonJToken[ButtonAction].Value<string>())
            {
                case SwitchToMoveTool:
                    buttonVm.ClickedCommand = new RelayCommand<ToolMode>(SwitchToTool);
                    buttonVm.ClickedCommandParam = ToolMode.VectorSelection;
                    break;
                case SwitchToSmartMoveTool:
                    buttonVm.ClickedCommand = new RelayCommand(TurnOnSmartMove);
                    break;
                case SwitchToStepTool:
                    buttonVm.ClickedCommand = new RelayCommand<ToolMode>(SwitchToTool);
                    buttonVm.ClickedCommandParam = ToolMode.Step;
                    break;
                case SwitchToSelectionTool:
                    buttonVm.ClickedCommand = new RelayCommand<ToolMode>(SwitchToTool);
                    buttonVm.ClickedCommandParam = ToolMode.Selection;
                    break;
                case RunGrabText:
                    buttonVm.ClickedCommand = new RelayCommand(ActivateOcr);
                    break;
                case NavigateToUrl:
                    buttonVm.ClickedCommand = new RelayCommand<string>(LaunchUrl);
                    buttonVm.ClickedCommandParam = buttonJToken[ButtonData].Value<string>();
                    break;
                case SwitchToToolAction:
                    buttonVm.ClickedCommand = new RelayCommand<ToolMode>(SwitchToTool);
                    // For "switchtool", the button's data string names the tool and is converted
                    // by the tools manager controller.
                    buttonVm.ClickedCommandParam = _toolsManagerController.DotNetInteropToolModeEnumFromString(buttonJToken[ButtonData].Value<string>());
                    break;
                default:
                    return null;
            }
            return buttonVm;
        }

        private static void LaunchUrl(string url)
        {
            // Only a well-formed absolute URI is started with the shell; anything else is ignored
            // without logging.
            if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                Process.Start(url);
            }
        }

        private void TurnOnSmartMove()
        {
            // Smart move is the vector selection tool with its smart-move mode turned on in the
            // paint properties.
            _toolSwitcher.SwitchToToolMode(ToolMode.VectorSelection, true, true);
            _paintPropertiesController.OnVectorSelectionSmartMoveModeChanged(true, true);
        }

        private void SwitchToTool(ToolMode toolMode)
        {
            _toolSwitcher.SwitchToToolMode(toolMode, true, true);
        }

        private void ActivateOcr()
        {
            // Runs text recognition with both result dialogs and the field guide animation
            // enabled.
            _ocr.DoOcr(showSuccessDialog:true, showFailDialog:true, doFieldGuideAnimation:true, ignoreUsingOcr:false);
        }

        public void CloseBanner()
        {
            _inAppMessagingBannerVm.IsVisible = false;
            // Clearing the message here keeps `WriteCachedMessages` from restoring a banner the
            // user dismissed.
            _bannerMessage = null;
        }

        public void ClosePopup()
        {
            // Unlike the banner, closing the popup leaves no state to clear because popup messages
            // are not kept after being shown.
            _inAppMessagingPopupVm.IsVisible = false;
        }

        public void OpenNotificationSettings()
        {
            _editorOptions.ShowOptions(EditorOptionsTab.General);
        }

        public InAppMessagingBannerViewModel GetBannerViewModel()
        {
            return _inAppMessagingBannerVm;
        }

        #region IDisposable
        /// <summary>
        /// Only the explicit path stops the timer and saves the queue; the finalizer path does
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                _messageRetrievalTimer.Stop();
                _messageRetrievalTimer.Close();
                _messageRetrievalTimer.Dispose();
                // Writing the cache last keeps the queue from being added to by the timer after it
                // is saved.
                WriteCachedMessages();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Messages cache
        private void LoadCachedMessages()
        {
            // A null result from the serializer leaves the queue empty.
            var storedMessages = _inAppMessageSerializer.DeserializeWithoutMigrating(InAppMessagingCacheFileName);
            if (storedMessages != null)
            {
                _messages.AddRange(storedMessages);
                // Expired or malformed cached entries are removed at load, so every queued message
                // has the keys later steps read.
                _messages.RemoveAll(x => !IsValidInAppMessagingJson(x));
            }
        }

        private void WriteCachedMessages()
        {
            if (_bannerMessage != null)
            {
                // The banner on screen goes to the front of the list, so it is queued again at the
                // next start unless it has expired.
                _messages.Insert(0, _bannerMessage);
            }
            _inAppMessageSerializer.Serialize(InAppMessagingCacheFileName, _messages);
        }
        #endregion
    }
}
