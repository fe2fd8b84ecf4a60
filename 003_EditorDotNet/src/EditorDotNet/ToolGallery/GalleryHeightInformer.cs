using System;
using ToolsManager;

namespace EditorDotNet.ToolGallery
{
	public static class GalleryHeightInformer
	{
		private const int LabelHeight = 33;
		private const int FixedHeight = 229;
		private const int ShortFixedHeight = 169;
		private const int StampToolMinHeight = 350;

		private const int HasNoGalleryHeight = 0;

		private static bool HasNoGallery(ToolMode mode)
		{
			switch (mode)
			{
				case ToolMode.Text:
				case ToolMode.Wand:
				case ToolMode.VectorSelection:
				case ToolMode.MagicWand:
					return true;
			}
			return false;
		}

		private static bool FixedHeightSharedGallery(ToolMode mode)
		{
			switch (mode)
			{
				case ToolMode.Eraser:
				case ToolMode.CutOut:
					return true;
			}
			return false;
		}

		public static double MaxGalleryHeight(ToolMode mode, double containerHeight, double suiAdditionalHeight)
		{
			double result = double.MaxValue;

			if (containerHeight < 0) // Transition states or unexpected container states can cause a negative height (TUX_EVAL-4249).
			{
				return HasNoGalleryHeight;
			}

			if (HasNoGallery(mode))
			{
				return HasNoGalleryHeight;
			}

			if (FixedHeightSharedGallery(mode))
			{
				result = mode == ToolMode.CutOut ? FixedHeight : ShortFixedHeight;
			}

			return Math.Min(result, Math.Max(containerHeight - LabelHeight - suiAdditionalHeight, 0));
		}

        public static double MinGalleryHeight(ToolMode mode, double additionalHeight)
		{
			if (HasNoGallery(mode))
			{
				return HasNoGalleryHeight;
			}

			if (FixedHeightSharedGallery(mode))
			{
				return (mode == ToolMode.CutOut ? FixedHeight : ShortFixedHeight) + additionalHeight;
			}

            // The stamp tool fails when the gallery is collapsed, but that's a bug with the Snagit implementation, not the ToolPropertiesPanelVm
            // controls.  The implementation must be fixed elsewhere.
            if (mode == ToolMode.Stamp)
            {
                return StampToolMinHeight + additionalHeight;
            }

			return LabelHeight + 1 + additionalHeight;
		}

	}
}
