/*
 * Decides which tool modes support actions. If no feature switch service can be resolved, only
 * Blur does; otherwise a fixed set of fourteen modes does.
 */
using SnagitCommonDotNet.FeatureSwitch;
using TechSmith.DependencyInjection;

namespace EditorDotNet.ToolProperties
{
	public static class ActionsAssistant
	{
		private static IFeatureSwitch _featureSwitch;

		public static bool ToolSupportsActions(global::ToolsManager.ToolMode mode)
		{
			// ??= keeps a switch once one is resolved. While the container is null or resolves
			// nothing, each call tries again.
			_featureSwitch ??= Dependency.DependencyContainer?.Resolve<IFeatureSwitch>();
			// Only whether a switch was found matters here; no flag on it is read.
			return _featureSwitch == null
				? mode is global::ToolsManager.ToolMode.Blur
				: mode is global::ToolsManager.ToolMode.Callouts
					or global::ToolsManager.ToolMode.Pen
					or global::ToolsManager.ToolMode.Highlight
					or global::ToolsManager.ToolMode.Arrow
					or global::ToolsManager.ToolMode.Shape
					or global::ToolsManager.ToolMode.Line
					or global::ToolsManager.ToolMode.Step
					or global::ToolsManager.ToolMode.Stamp
					or global::ToolsManager.ToolMode.Blur
					or global::ToolsManager.ToolMode.Text
					or global::ToolsManager.ToolMode.Magnify
					or global::ToolsManager.ToolMode.SimplifiedUI
					or global::ToolsManager.ToolMode.Favorites
					or global::ToolsManager.ToolMode.Cursor;
		}
	}
}
