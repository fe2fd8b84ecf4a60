/*
 * Checks that converting a managed effect-settings object to native form follows the object's
 * runtime type. Each test builds one effect kind and converts it through the single entry
 * ToNativeEffectSettings. It then reads the result back, either through that kind's managed
 * converter or by casting the returned base pointer to the kind's native struct. The class is
 * unsafe because the conversion hands back raw pointers.
 */
using SnagitCommonDotNet.EffectVms;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>ToNativeEffectSettings picks the converter of the object's own effect type.</summary>
    public unsafe class EffectSettingsDispatchTests
    {
        [Fact]
        public void TrimGoesThroughTheTrimConverter()
        {
            var trim = new EffectSettingsTrim { AutoTrim = true, Left = 1, Top = 2, Right = 3, Bottom = 4 };

            GeneratedClasses.CEffectSettings* native = Module1.ToNativeEffectSettings(trim);

            // The type tag is checked on the base pointer first; only when it says trim does the
            // cast to the trim struct below read the right fields.
            Assert.Equal((int)EffectType.EffectTrim, native->EffectType);
            EffectSettingsTrim back = Module1.ToManagedEffectSettingsTrim((GeneratedClasses.CEffectSettingsTrim*)native);
            Assert.Equal((true, 1, 2, 3, 4), (back.AutoTrim, back.Left, back.Top, back.Right, back.Bottom));
        }

        [Fact]
        public void ScaleAndRotationGoThroughTheirOwnConverters()
        {
            var scale = new EffectSettingsScale { KeepAspectRatio = false, TargetWidth = 800, TargetHeight = 600 };
            var rotation = new EffectSettingsRotation { Angle = 90, ResizeImage = false };

            var nativeScale = (GeneratedClasses.CEffectSettingsScale*)Module1.ToNativeEffectSettings(scale);
            var nativeRotation = (GeneratedClasses.CEffectSettingsRotation*)Module1.ToNativeEffectSettings(rotation);

            Assert.Equal((int)EffectType.EffectScale, nativeScale->Base.EffectType);
            // Booleans arrive on the native side as integers, so KeepAspectRatio false is compared
            // with 0, as is ResizeImage further down.
            Assert.Equal((0, 800, 600), (nativeScale->KeepAspectRatio, nativeScale->TargetWidth, nativeScale->TargetHeight));
            Assert.Equal((int)EffectType.EffectRotation, nativeRotation->Base.EffectType);
            Assert.Equal((90, 0), (nativeRotation->Angle, nativeRotation->ResizeImage));
        }

        [Fact]
        public void EdgeKeepsItsSizeBackFromTheHost()
        {
            var edge = new EffectSettingsEdge { Type = EdgeType.Wave, Size = 6.5 };

            var native = (GeneratedClasses.CEffectSettingsEdge*)Module1.ToNativeEffectSettings(edge);
            EffectSettingsEdge back = Module1.ToManagedEffectSettingsEdge(native);

            // A fractional size of 6.5 survives the round trip unchanged, together with the Wave
            // edge type.
            Assert.Equal((EdgeType.Wave, 6.5), (back.Type, back.Size));
        }
    }
}
