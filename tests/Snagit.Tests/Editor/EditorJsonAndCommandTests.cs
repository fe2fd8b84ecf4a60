/*
 * Checks that the editor's tool-style enums go to and from JSON by name, that unknown values fall
 * back to defaults, and that ICommandHistory keeps its command-ran flags in the registry. Every
 * test starts EditorTestHost first; the JSON tests call it without using the result. The history
 * test registers a dictionary-backed registry fake before resolving the history.
 */
using System.Collections.Generic;
using EditorDotNet;
using EditorDotNet.Commands;
using Microsoft.Win32;
using Newtonsoft.Json;
using SnagitCommonDotNet.Registry;
using ToolsManager;
using Xunit;

namespace Snagit.Tests
{
    [Collection(EditorContainerCollection.Name)]
    public class EditorJsonAndCommandTests
    {
        /// <summary>
        /// A plain DTO with one field per enum type. Its fields carry no converter attributes, so
        /// writing names instead of numbers does not come from this class.
        /// </summary>
        public class QuickstyleJson
        {
            public ToolMode ToolMode;
            public LineType LineType;
            public PenShape PenShape;
            public ShapeShape ToolShape;
            public StepStyle StepStyle;
            public StepSequenceType StepSequenceType;
            public ToolTextHAlign HAlign;
            public ToolTextVAlign VAlign;
            public LineCap LineEndCap;
            public CalloutShape CalloutShape;
            public CalloutTailStyle TailStyle;
            public DashType Dash;
        }

        [Fact]
        public void QuickstyleEnumsRoundTripThroughTheHostNames()
        {
            EditorTestHost.Start();
            var style = new QuickstyleJson
            {
                ToolMode = ToolMode.Callouts, LineType = LineType.Bezier, PenShape = PenShape.PenVertical, ToolShape = ShapeShape.Ellipse,
                StepStyle = StepStyle.NSSquare, StepSequenceType = StepSequenceType.STLowercaseLetter, HAlign = ToolTextHAlign.HAlignRight,
                VAlign = ToolTextVAlign.VAlignBottom, LineEndCap = LineCap.TArrow, CalloutShape = CalloutShape.CTBalloon6,
                TailStyle = CalloutTailStyle.Curved, Dash = DashType.DashDot
            };

            var json = JsonConvert.SerializeObject(style);
            var back = JsonConvert.DeserializeObject<QuickstyleJson>(json);

            // Enums are written as their names, not as numbers.
            Assert.Contains("\"LineType\":\"Bezier\"", json);
            Assert.Contains("\"CalloutShape\":\"CTBalloon6\"", json);
            // Serializing the object read back must give identical JSON, which shows that every
            // field came back unchanged.
            Assert.Equal(JsonConvert.SerializeObject(back), json);
        }

        [Fact]
        public void UnknownEnumNamesInQuickstyleJsonFallBackToDefaults()
        {
            EditorTestHost.Start();
            // The input mixes unknown names, a number and a null; the asserted fields with unknown
            // names land on the default members shown below instead of throwing.
            var back = JsonConvert.DeserializeObject<QuickstyleJson>(
                "{\"LineType\":\"Zigzag\",\"PenShape\":7,\"ToolShape\":null,\"StepStyle\":\"Star\",\"VAlign\":\"Middle\",\"LineEndCap\":\"Hook\",\"CalloutShape\":\"Cloud\"}");

            Assert.Equal(LineType.Single, back.LineType);
            Assert.Equal(StepStyle.NSCircle, back.StepStyle);
            Assert.Equal(CalloutShape.CTBalloon1, back.CalloutShape);
            Assert.Equal(LineCap.Flat, back.LineEndCap);
        }

        [Fact]
        public void CommandHistoryKeepsCommandRanFlagsInTheRegistry()
        {
            var container = EditorTestHost.Start();
            var registry = new Dictionary<string, object>();
            // Registry fake: SetValue stores a[4] under the key made from a[2], a backslash and
            // a[3]. GetValue returns the stored value for that key, or a[4] when nothing is
            // stored; other calls return null.
            container.RegisterInstance(HostFake.Of<IRegistryKeyWrapper>(out _, (m, a) =>
            {
                if (m.Name == nameof(IRegistryKeyWrapper.SetValue))
                {
                    registry[(string)a[2] + "\\" + a[3]] = a[4];
                    return null;
                }

                return m.Name == nameof(IRegistryKeyWrapper.GetValue) && registry.TryGetValue((string)a[2] + "\\" + a[3], out var v) ? v : (m.Name == "GetValue" ? a[4] : null);
            }));

            var history = container.Resolve<ICommandHistory>();
            Assert.False(history.HaveRunCombineVideos);
            // Setting the flag writes true to a Command.Ran.CombineVideos value through the
            // registry fake.
            history.HaveRunCombineVideos = true;

            Assert.True(history.HaveRunCombineVideos);
            // Other flags stay unset.
            Assert.False(history.HaveRunFileImportToLibrary);
            Assert.Contains(registry, e => e.Key.EndsWith("\\Command.Ran.CombineVideos") && Equals(e.Value, true));
            // The static CommandStore reads the same stored value.
            Assert.True(CommandStore.GetValue(CommandItem.CombineVideosCommand));
        }
    }
}
