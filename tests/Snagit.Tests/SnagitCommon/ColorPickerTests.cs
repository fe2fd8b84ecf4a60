/*
 * Checks that the host's colour picker mode decides which colours a new ColorPicker offers. The
 * modes covered are My Colors read from the saved file, a reload after that file changes, the
 * classic set, and the theme colours. The test points the container at a temporary environment,
 * saves My Colors there, and builds each picker on its own STA thread. Because the mode set
 * through DotNetAppUtils outlives the test, it is set back to Unset at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using WPFCommonControls;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The host's colour picker settings choose what the pickers offer (WPF colours and controls: runs where WPF is).</summary>
    [Collection("Container")]
    public sealed class ColorPickerTests
    {
        [WpfFact]
        public void PickersOfferTheHostsDefaultPaletteAndReloadedMyColors()
        {
            using (var env = new TempEnvironment())
            {
                DependencyInjectionTests.StartContainer().RegisterInstance<IEnvironment>(env);
                // The user settings directory is created so the My Colors file can be written into
                // it.
                Directory.CreateDirectory(TechSmith.DependencyInjection.Dependency.DependencyContainer.Resolve<ISnagitPaths>().UserSettingsDirectory);
                MyColorSerialization.Instance.SerializeToFile(new MyColors { Colors = new List<Color> { Colors.Red, Colors.Green } });
                var appUtils = new DotNetAppUtils();
                Func<List<Color>> offered = () =>
                {
                    List<Color> colors = null;
                    // WPF controls need an STA thread, so each picker is built on a fresh one;
                    // Join makes sure colors is assigned before it is returned.
                    var thread = new Thread(() => colors = new ColorPicker().AvailableColors.ToList());
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    thread.Join();
                    return colors;
                };
                try
                {
                    appUtils.InitializeColorPicker(ColorPickerMode.MyColors);
                    // In the My Colors and Classic modes, black and white come first, followed by
                    // the mode's own colours in order.
                    Assert.Equal(new[] { Colors.Black, Colors.White, Colors.Red, Colors.Green }, offered());

                    // Another process saves My Colors, then the host asks for a reload.
                    MyColorSerialization.Instance.SerializeToFile(new MyColors { Colors = new List<Color> { Colors.Blue } });
                    appUtils.ReloadColorPickerMyColors();
                    // The reload picks up the rewritten file, so Blue replaces Red and Green.
                    Assert.Equal(new[] { Colors.Black, Colors.White, Colors.Blue }, offered());

                    appUtils.InitializeColorPicker(ColorPickerMode.Classic);
                    Assert.Equal(new[] { Colors.Black, Colors.White }.Concat(ColorPicker.ClassicColors), offered());

                    appUtils.InitializeColorPicker(ColorPickerMode.ThemeSettingColor);
                    Assert.Equal(ColorPicker.GetThemeColorsCopy(ColorPicker.GlobalThemeColorsId), offered());
                }
                finally
                {
                    appUtils.InitializeColorPicker(ColorPickerMode.Unset);
                }
            }
        }
    }
}
