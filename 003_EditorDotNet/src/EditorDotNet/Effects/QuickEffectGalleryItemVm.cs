/*
 * Gallery item for one quick effect, holding its thumbnail, id and effect settings. It builds a
 * localized tooltip on first read and caches it. BuildTooltip adds one formatted line for each
 * effect that is present, in a fixed order, and then trims trailing newline characters.
 */
using System;
using System.Windows.Media.Imaging;
using EditorDotNet.ToolProperties;
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNetRes;
using WPFCommonControls;

namespace EditorDotNet.Effects
{
	public class QuickEffectGalleryItemVm
	{
		public BitmapSource Thumbnail { get; set; }
		public string Id { get; set; }

		public EffectSettingsEdge EdgeEffectsProps { get; set; }
		public EffectSettingsShadow ShadowEffectsProps { get; set; }
		public EffectSettingsPageCurl PageCurlEffectProps { get; set; }
		public int ShearX { get; set; }
		public int ShearY { get; set; }
		public int PerspectiveX { get; set; }
		public int PerspectiveY { get; set; }

		/// <summary>
		/// Empty means not built yet. If no effect is present, the built tooltip is also empty, so
		/// it is rebuilt on each read.
		/// </summary>
		private string _tooltip = "";

		public string ToolTip
		{
			get
			{
				if (string.IsNullOrEmpty(_tooltip))
				{
					return _tooltip = BuildTooltip();
				}

				return _tooltip;
			}
		}

		/// <summary>
		/// Each resource format gets Environment.NewLine as its last argument so the parts stack as
		/// lines. The order is edge, border, page curl, shadow, shear, then perspective.
		/// </summary>
		private string BuildTooltip()
		{
			string tooltip = string.Empty;

			// Add Edge info to tooltip if required.
			if (EdgeEffectsProps.Type != EdgeType.None)
			{
				tooltip += string.Format(Resources.QuickEffectToolTipEdge,
				                         GetEdgeTypeString(EdgeEffectsProps.Type),
				                         EdgeEffectsProps.Size,
				                         Environment.NewLine);
			}

			// Add Border info to tooltip if required.
			if (EdgeEffectsProps.Border.Width > 0)
			{
				tooltip += string.Format(Resources.QuickEffectToolTipBorder,
				                         EdgeEffectsProps.Border.Width,
				                         EdgeEffectsProps.Border.MainColor.Red,
				                         EdgeEffectsProps.Border.MainColor.Green,
				                         EdgeEffectsProps.Border.MainColor.Blue,
				                         Environment.NewLine);
			}

			// Add Page Curl info to tooltip if required.
			if (PageCurlEffectProps.Direction != Direction.None)
			{
				tooltip += string
				           .Format(Resources.QuickEffectToolTipPageCurl,
				                   PaintPropertiesUtils.GetDirectionString(PageCurlEffectProps.Direction),
				                   PageCurlEffectProps.Size,
				                   Environment.NewLine);
			}

			// Add Shadow info to tooltip if required.
			if (ShadowEffectsProps.Size > 0)
			{
				tooltip += string.Format(Resources.QuickEffectToolTipShadow,
				                         PaintPropertiesUtils.GetDirectionString(ShadowEffectsProps.Direction),
				                         ShadowEffectsProps.Size,
				                         Environment.NewLine);
			}

			// Shear and perspective each appear when either axis is nonzero.
			if (ShearX != 0 || ShearY != 0)
			{
				tooltip +=
					string.Format(Resources.QuickEffectToolTipShear, ShearX, ShearY, Environment.NewLine);
			}

			if (PerspectiveX != 0 || PerspectiveY != 0)
			{
				tooltip +=
					string.Format(Resources.QuickEffectToolTipPerspective, PerspectiveX, PerspectiveY, Environment.NewLine);
			}

			// Trim last new line.
			string tooltipFinal = tooltip.TrimEnd(Environment.NewLine.ToCharArray());
			return tooltipFinal;
		}

		/// <summary>
		/// Maps an edge type to its localized name. Any type not listed gives an empty string.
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
					return string.Empty;
			}
		}
	}
}
