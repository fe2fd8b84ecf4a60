/*
 * Data object for one quick effect: an id, a bitmap handle, edge, shadow and page-curl settings,
 * and shear and perspective amounts. It is marked for generated interop code with wide strings.
 */
using CodeGeneration;
using SnagitCommonDotNet.EffectVms;
using System;

namespace EditorDotNet.Effects
{
	[GenerateInteropDataObject(StringType.WideString)]
	public class InteropQuickEffect
	{
		public string Id { get; set; }
		public IntPtr HBitmap { get; set; }

		public EffectSettingsEdge EdgeEffectsProps { get; set; }
		public EffectSettingsShadow ShadowEffectsProps { get; set; }
		public EffectSettingsPageCurl PageCurlEffectProps { get; set; }
		public int ShearX { get; set; }
		public int ShearY { get; set; }
		public int PerspectiveX { get; set; }
		public int PerspectiveY { get; set; }

		public InteropQuickEffect()
		{
		}
	}
}
