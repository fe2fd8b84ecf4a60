/*
 * Feeds InAppMessageProcessor a cached list of banner messages through its settings-serializer
 * fake and reads back what the banner view model shows after each show-and-close round. Every
 * other dependency is a recording fake. The registry fake answers any IntItem lookup with the
 * preference that shows tips and promotions, and the window fake answers true to every call that
 * returns bool.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using EditorDotNet;
using EditorDotNet.InAppMessaging;
using EditorDotNet.Options;
using EditorDotNet.Utils;
using Newtonsoft.Json.Linq;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using ToolsManager;
using Xunit;

namespace Snagit.Tests
{
    [Collection(EditorContainerCollection.Name)]
    public class EditorInAppMessagingTests
    {
        /// <summary>
        /// Builds one banner message as JSON. Received and expiration lie the given hours before
        /// and after now and are written as MM-dd-yyyy HH:mm:ss in the invariant culture, so a
        /// negative expiresInHours gives a message that has already expired.
        /// </summary>
        private static JObject Banner(string text, int priority, double receivedHoursAgo, double expiresInHours) => new JObject
        {
            ["location"] = "banner",
            ["text"] = text,
            ["priority"] = priority,
            ["received"] = DateTime.Now.AddHours(-receivedHoursAgo).ToString("MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture),
            ["expiration"] = DateTime.Now.AddHours(expiresInHours).ToString("MM-dd-yyyy HH:mm:ss", CultureInfo.InvariantCulture),
        };

        [WpfFact] // InAppMessageProcessor keeps the banner colour as a WPF Color
        public void BannersShowByPriorityThenRecencyAndExpiredOnesAreDropped()
        {
            var container = EditorTestHost.Start();
            // Two banners share priority 5 and differ only in age, one has priority 1, and the
            // priority 9 one expired an hour ago.
            var cached = new List<JObject>
            {
                Banner("low", 1, 2, 24), Banner("high, older", 5, 3, 24), Banner("high, newer", 5, 1, 24), Banner("expired", 9, 1, -1)
            };
            var processor = new InAppMessageProcessor(HostFake.Of<ITrackerbirdController>(out _), HostFake.Of<EditorDotNet.ToolsManager.IToolSwitcher>(out _),
                HostFake.Of<IRegistryConfig>(out _, (m, a) => m.Name == "GetValue" && a[0] is IntItem ? (object)(int)InAppNotificationBannerPreference.ShowTipsAndPromotions : null),
                HostFake.Of<IOcr>(out _), HostFake.Of<IPaintControlPropertiesController>(out _), HostFake.Of<ISnagitPaths>(out _),
                HostFake.Of<IToolsManagerController>(out _), HostFake.Of<IToolsManagerInterop>(out _),
                HostFake.Of<IParentWindowWrapper>(out _, (m, a) => m.ReturnType == typeof(bool) ? (object)true : null),
                container.Resolve<EditorStateManager>(), container.Resolve<OptionsDialogVm>(),
                HostFake.Of<ISettingsSerializer<List<JObject>>>(out _, (m, a) => m.Name == "DeserializeWithoutMigrating" ? cached : null),
                HostFake.Of<ICommonMessageLogger>(out _));
            var banner = processor.GetBannerViewModel();

            var shown = new List<string>();
            // Each round shows messages, records the visible text or null, and then closes the
            // banner, so the next round should move on to the next message.
            for (var i = 0; i < 4; i++)
            {
                processor.ShowMessages();
                shown.Add(banner.IsVisible ? banner.BannerMessage : null);
                processor.CloseBanner();
            }

            processor.Dispose();
            // The priority 9 banner is never shown because it has expired. The two priority-5
            // banners come newest first, then the low one, and in the fourth round no banner is
            // visible.
            Assert.Equal(new[] { "high, newer", "high, older", "low", null }, shown);
        }
    }
}
