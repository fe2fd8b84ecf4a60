/*
 * Hosts the navigation panel and passes its requests on to the library manager. The constructor
 * sets the controller and builds the view over a view model that shares the same manager. Each
 * category selection creates a new item view model and gives it to the manager's view model to
 * refresh. Deferred updates are bracketed by BeginDeferUpdate and EndDeferUpdate, and the ending
 * is queued on the dispatcher without being awaited.
 */
using EditorDotNet.Panels;
using Library;
using Library.UI;
using Panels;
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace EditorDotNet.NavigationPanel
{
    internal sealed class DotNetNavigationPanel : DotNetCommonPanel, INavigationPanelInterop
    {
        private readonly ILibraryManager _libraryManager;

        public DotNetNavigationPanel(INavigationPanelController controller, ILibraryManager libraryManager)
        {
            _libraryManager = libraryManager;
            var vm = new NavigationPanelControlsVm(libraryManager);
            SetPanelController(controller);
            SetPanelControls(new NavigationPanelControls(vm));
        }

        /// <summary>
        /// Tells the host not to fit the panel to its content; GetPanelSizing lets both width and
        /// height be resized instead.
        /// </summary>
        public override bool IsPanelSizeToContent()
        {
            return false;
        }

        public override PanelSizing GetPanelSizing()
        {
            return PanelSizing.WidthAndHeight;
        }

        public void BeginDeferUpdate()
        {
            _libraryManager.BeginDeferUpdate();
        }

        public void EndDeferUpdate()
        {
            // Queues the end of the deferred update on the current thread's dispatcher and returns
            // at once, so callers never wait for the library manager to finish.
            var task = Dispatcher.CurrentDispatcher.InvokeAsync(EndDeferUpdateAsync).Task;
            task?.FireAndForget();
        }

        private async Task EndDeferUpdateAsync()
        {
            await _libraryManager.EndDeferUpdateAsync();
        }

        public void SelectAllCategory()
        {
            _libraryManager.ViewModel.RefreshCategory(new AllFileTypeItemViewModel());
        }

        public void SelectTagCategory(string tag)
        {
            _libraryManager.ViewModel.RefreshCategory(new TagItemViewModel { Name = tag });
        }

        public void SelectAppCategory(string app)
        {
            _libraryManager.ViewModel.RefreshCategory(new ApplicationItemViewModel { Name = app });
        }

        public void RefreshCurrentCategory()
        {
            _libraryManager.ViewModel.RefreshCategory(null);
        }
    }
}
