/*
 * Temporarily swaps the editor tool bar for a single Favorites tool item. Create copies the
 * current items into a cache and then rewrites the bar, and Destroy clears the bar, puts the
 * cached copies back and drops the cache. Destroy reads the cache, so it needs a matching Create
 * first.
 */
using System.Collections.Generic;
using EditorDotNet.ToolsManager;
using EditorDotNet.TopPanel;
using SnagitCommonDotNet.Utilities;
using ToolsManager;

namespace EditorDotNet.VideoFromImages
{
	public class SimpleToolbar
	{
		private readonly IToolControlsVm _toolsVm;
		private List<ToolBarItemVm> _toolBarItemCache;

		public SimpleToolbar(IToolControlsVm toolsVm)
		{
			_toolsVm = toolsVm;
		}

		public void Create()
		{
			CacheExistingToolBarItems();
			PopulateToolBar();
		}

		public void Destroy()
		{
			RestorePriorToolBarItems();
		}
		
		public ToolMode DefaulToolMode => ToolMode.Favorites;

		private void PopulateToolBar()
		{
			// Hides the extra "more" entry while the reduced bar is shown;
			// RestorePriorToolBarItems turns it back on.
			_toolsVm.ExcludeMoreItem = true;
			_toolsVm.ToolBarItems.Clear();
			_toolsVm.ToolBarItems.Add(new ToolBarItemVm { ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Favorites });
		}

		private void CacheExistingToolBarItems()
		{
			_toolBarItemCache = new List<ToolBarItemVm>();
			_toolsVm.ToolBarItems.ForEach(item =>
			{
				// Only ToolBarItemVm entries are cached, so any other item kinds are not present
				// after restore.
				if (item is ToolBarItemVm)
				{
					_toolBarItemCache.Add((ToolBarItemVm)item.Clone());
				}
			});
		}

		private void RestorePriorToolBarItems()
		{
			_toolsVm.ExcludeMoreItem = false;
			_toolsVm.ToolBarItems.Clear();
			_toolBarItemCache.ForEach(item => { _toolsVm.ToolBarItems.Add(item); });
			// Nulling the cache ties each Destroy to one preceding Create.
			_toolBarItemCache = null;
		}
	}
	
}
