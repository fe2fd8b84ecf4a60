/*
 * Defines the quick-effect records passed across the interop boundary and the gallery item view
 * model built from them. InteropQuickEffectList and InteropQuickEffect are marked with
 * GenerateInteropDataObject. LoadQuickEffectsGallery turns each InteropQuickEffect into a
 * QuickEffectGalleryItemVm with the same fields plus a BitmapSource thumbnail. The item then
 * assembles a localized tooltip from whichever effect parts are set and caches the text after its
 * first non-empty build.
 */
using System;
using System.Collections.Generic;
using CodeGeneration;

namespace EffectsPanel
{
    using System.Windows;
    using EditorDotNet.ToolProperties;
    using SnagitCommonDotNet.EffectVms;
    using SnagitCommonDotNetRes;
    using WPFCommonControls;

    [GenerateInteropDataObject]
    public class InteropQuickEffectList
    {
        public List<InteropQuickEffect> Items { get; set; }
    }

    [GenerateInteropDataObject]
    public class InteropQuickEffect
    {
        public string Id { get; set; }
        /// <summary>
        /// Native bitmap handle for the thumbnail; IntPtr.Zero leaves the gallery item's Thumbnail
        /// null.
        /// </summary>
        public IntPtr HBitmap { get; set; }

        public EffectSettingsEdge EdgeEffectsProps { get; set; }
        public EffectSettingsShadow ShadowEffectsProps { get; set; }
        public EffectSettingsPageCurl PageCurlEffectProps { get; set; }
        public int ShearX { get; set; }
        public int ShearY { get; set; }
        public int PerspectiveX { get; set; }
        public int PerspectiveY { get; set; }
    }

    public class QuickEffectGalleryItemVm
    {
        public System.Windows.Media.Imaging.BitmapSource Thumbnail { get; set; }
        public string Id { get; set; }
        public EffectSettingsEdge EdgeEffectsProps { get; set; }
        public EffectSettingsShadow ShadowEffectsProps { get; set; }
        public EffectSettingsPageCurl PageCurlEffectProps { get; set; }
        public int ShearX { get; set; }
        public int ShearY { get; set; }
        public int PerspectiveX { get; set; }
        public int PerspectiveY { get; set; }

        /// <summary>
        /// Cached tooltip text. An empty value means it hasn't been built, so an empty result is
        /// rebuilt on every read.
        /// </summary>
        private string _tooltip = "";

        /// <summary>
        /// Builds one localized section for each active effect part from a resource format string
        /// that receives Environment.NewLine as its last argument, then trims trailing line-break
        /// characters. The three props objects must be set. Example: a Torn edge of size 10 plus a
        /// shadow of size 5 gives an edge section followed by a shadow section.
        /// </summary>
        public string ToolTip
        {
            get
            {
                if (_tooltip != string.Empty)
                {
                    return _tooltip;
                }

                string result = string.Empty;

                if (EdgeEffectsProps.Type != EdgeType.None)
                {
                    result += string.Format(
                        Resources.QuickEffectToolTipEdge,
                        GetEdgeTypeString(EdgeEffectsProps.Type),
                        EdgeEffectsProps.Size,
                        Environment.NewLine);
                }

                // The border section doesn't depend on the edge type. It appears whenever the
                // border width is positive, with the color passed as separate red, green and blue
                // components.
                if (EdgeEffectsProps.Border.Width > 0.0)
                {
                    result += string.Format(
                        Resources.QuickEffectToolTipBorder,
                        EdgeEffectsProps.Border.Width,
                        EdgeEffectsProps.Border.MainColor.Red,
                        EdgeEffectsProps.Border.MainColor.Green,
                        EdgeEffectsProps.Border.MainColor.Blue,
                        Environment.NewLine);
                }

                // Page curl counts as set for any direction except NoDirection; the shadow counts
                // when its size is positive.
                if (PageCurlEffectProps.Direction != Direction.NoDirection)
                {
                    result += string.Format(
                        Resources.QuickEffectToolTipPageCurl,
                        PaintPropertiesUtils.GetDirectionString(PageCurlEffectProps.Direction),
                        PageCurlEffectProps.Size,
                        Environment.NewLine);
                }

                if (ShadowEffectsProps.Size > 0)
                {
                    result += string.Format(
                        Resources.QuickEffectToolTipShadow,
                        PaintPropertiesUtils.GetDirectionString(ShadowEffectsProps.Direction),
                        ShadowEffectsProps.Size,
                        Environment.NewLine);
                }

                // A non-zero value on either axis adds the pair, so ShearX 0 with ShearY 3 still
                // adds a shear section.
                if (ShearX != 0 || ShearY != 0)
                {
                    result += string.Format(
                        Resources.QuickEffectToolTipShear,
                        ShearX,
                        ShearY,
                        Environment.NewLine);
                }

                if (PerspectiveX != 0 || PerspectiveY != 0)
                {
                    result += string.Format(
                        Resources.QuickEffectToolTipPerspective,
                        PerspectiveX,
                        PerspectiveY,
                        Environment.NewLine);
                }

                // TrimEnd treats the newline as a set of characters, so any trailing mix of CR and
                // LF is removed.
                result = result.TrimEnd(Environment.NewLine.ToCharArray());

                // The assignment caches the text and returns it in one step.
                return _tooltip = result;
            }
        }

        /// <summary>
        /// Localized name for an edge type. None and unlisted types give an empty string, though
        /// ToolTip calls this only when the type isn't None.
        /// </summary>
        private string GetEdgeTypeString(EdgeType edgeType)
        {
            switch (edgeType)
            {
                case EdgeType.Torn:
                    return Resources.EdgeTypeTornText;
                case EdgeType.Wave:
                    return Resources.EdgeTypeWaveText;
                case EdgeType.Saw:
                    return Resources.EdgeTypeSawText;
                case EdgeType.Sharktooth:
                    return Resources.EdgeTypeSharktoothText;
                case EdgeType.Fade:
                    return Resources.EdgeTypeFadeText;
                case EdgeType.Bevel:
                    return Resources.EdgeTypeBevelText;
                default:
                    return String.Empty;
            }
        }
    }
}
