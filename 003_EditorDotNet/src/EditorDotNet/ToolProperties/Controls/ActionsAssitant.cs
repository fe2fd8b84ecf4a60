using SnagitCommonDotNet.FeatureSwitch;
using ObsaDex.DependencyInjection;

namespace EditorDotNet.ToolProperties
{
	public static class ActionsAssistant
	{
		private static IFeatureSwitch _featureSwitch;

		public static bool ToolSupportsActions(ToolsManager.ToolMode mode)
		{
			_featureSwitch ??= Dependency.DependencyContainer?.Resolve<IFeatureSwitch>();
			return _featureSwitch == null
				? mode is ToolsManager.ToolMode.Blur
				: mode is ToolsManager.ToolMode.Callouts
					or ToolsManager.ToolMode.Pen
					or ToolsManager.ToolMode.Highlight
					or ToolsManager.ToolMode.Arrow
					or ToolsManager.ToolMode.Shape
					or ToolsManager.ToolMode.Line
					or ToolsManager.ToolMode.Step
					or ToolsManager.ToolMode.Stamp
					or ToolsManager.ToolMode.Blur
					or ToolsManager.ToolMode.Text
					or ToolsManager.ToolMode.Magnify
					or ToolsManager.ToolMode.SimplifiedUI
					or ToolsManager.ToolMode.Favorites
					or ToolsManager.ToolMode.Cursor;
		}
	}
}
