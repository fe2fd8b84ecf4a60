/*
 * Tests of ThemeNameVersioner numbering against existing themes, and of a ToolThemeDataVm JSON
 * round trip through JsonSerializerWrapper. Both use WpfFact because the view model holds WPF
 * colours.
 */
using System.Collections.ObjectModel;
using System.IO;
using EditorDotNet.ToolThemes;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>Tool themes (ToolThemeDataVm holds WPF colours, so these run where PresentationCore is).</summary>
    [Collection(EditorContainerCollection.Name)]
    public class ToolThemesTests
    {
        /// <summary>
        /// Themes with only a name set, enough for the versioner.
        /// </summary>
        private static ObservableCollection<ToolThemeDataVm> Themes(params string[] names)
        {
            var themes = new ObservableCollection<ToolThemeDataVm>();
            foreach (var name in names)
            {
                themes.Add(new ToolThemeDataVm { Name = name });
            }

            return themes;
        }

        [WpfFact]
        public void NewThemeNamesGetTheNextFreeNumber()
        {
            // "Bold" and "Bold (2)" share the base Bold, whose highest number 2 gives "Bold (3)".
            // " Urban " is trimmed and exists unnumbered, giving "Urban (1)". The unused "Fresh"
            // is returned unchanged.
            var versioner = new ThemeNameVersioner(Themes("Bold", "Bold (2)", "Urban"));

            Assert.Equal("Bold (3)", versioner.Version("Bold"));
            Assert.Equal("Bold (3)", versioner.Version("Bold (2)"));
            Assert.Equal("Urban (1)", versioner.Version(" Urban "));
            Assert.Equal("Fresh", versioner.Version("Fresh"));
            // "Bold (1)" plus "Bold" gives the next number, 2.
            Assert.Equal("Bold (2)", new ThemeNameVersioner(Themes("Bold (1)", "Bold")).Version("Bold"));
        }

        [WpfFact]
        public void ThemeJsonRoundTripsThroughTheThemeSerializer()
        {
            var id = System.Guid.NewGuid();
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".snagtheme");
            // A theme exported from mac with one colour; after being written back it reads as
            // "win".
            File.WriteAllText(path, "{\"Version\":\"4.0\",\"Name\":\"Mine\",\"Id\":\"" + id + "\",\"QuickStyles\":[],\"ThemeColors\":[\"#FFFF0000\"]," +
                                    "\"DropShadow\":true,\"FontFamily\":\"Georgia\",\"IsChecked\":true,\"ExportedFromPlatform\":\"mac\"}");
            var serializer = new JsonSerializerWrapper<ToolThemeDataVm>();

            var theme = serializer.Deserialize(path);
            // Rewrites the same file, so the second Deserialize reads what Serialize wrote.
            serializer.Serialize(path, false, theme);
            var json = File.ReadAllText(path);
            var back = serializer.Deserialize(path);
            // Deleted before the asserts, so a failed assert leaves no temporary file.
            File.Delete(path);

            Assert.Equal((id, "Mine", "Georgia", true), (back.Id, back.Name, back.FontFamily, back.DropShadow.Value));
            Assert.Contains("#FFFF0000", json);
            Assert.Equal("win", back.ExportedFromPlatform); // written as a Windows theme of the current version
            Assert.True(back.IsValid());
            // A theme with no theme colours fails IsValid.
            Assert.False(new ToolThemeDataVm { Name = "No colours", QuickStyles = back.QuickStyles }.IsValid());
        }
    }
}
