/*
 * View model behind a select-all button. The button label comes from a localized format string
 * filled with the localized name of the active tool. A second localized text reports how many
 * objects were selected. The command forwards to the properties controller with the selected tool
 * mode. Changing either tool mode raises change notification for ButtonText, and changing
 * SelectionCount raises it for SelectionCountText, so bound text refreshes without the view
 * asking.
 */
using System.Globalization;
using System.Windows.Input;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolProperties
{
    internal class SelectAllVm : ViewModelBase, ISelectAllObjects
    {
        private readonly IPaintControlPropertiesController _controlPropertiesController;
        /// <summary>
        /// Null means no count is shown; ResetSelections puts the value back to null.
        /// </summary>
        private int? _selectionCount = null;
        private global::ToolsManager.ToolMode _currentToolMode;
        private global::ToolsManager.ToolMode _selectedToolMode;
        private ICommand _selectAllCommand;

        public SelectAllVm(IPaintControlPropertiesController controlPropertiesController)
        {
            _controlPropertiesController = controlPropertiesController;
        }

        public string ButtonText
        {
            get
            {
                // A mode that CurrentTool does not map fills the placeholder with an empty string.
                return string.Format(CultureInfo.CurrentCulture, Resources.SelectAllButtonText, CurrentTool);
            }
        }

        private string CurrentTool
        {
            get
            {
                // In Favorites the label follows SelectedToolMode; for example, current Favorites
                // with selected Pen yields SelectAllPen.
                global::ToolsManager.ToolMode tool = CurrentToolMode == global::ToolsManager.ToolMode.Favorites ? SelectedToolMode : CurrentToolMode;

                switch (tool)
                {
                    case global::ToolsManager.ToolMode.Arrow:
                        return Resources.SelectAllArrow;
                    case global::ToolsManager.ToolMode.Blur:
                        return Resources.SelectAllBlur;
                    case global::ToolsManager.ToolMode.Callouts:
                        return Resources.SelectAllCallout;
                    case global::ToolsManager.ToolMode.Highlight:
                        return Resources.SelectAllHighlighter;
                    case global::ToolsManager.ToolMode.Line:
                        return Resources.SelectAllLine;
                    case global::ToolsManager.ToolMode.Magnify:
                        return Resources.SelectAllMagnify;
                    case global::ToolsManager.ToolMode.Pen:
                        return Resources.SelectAllPen;
                    case global::ToolsManager.ToolMode.Shape:
                        return Resources.SelectAllShape;
                    case global::ToolsManager.ToolMode.SimplifiedUI:
                        return Resources.SelectAllSimplify;
                    case global::ToolsManager.ToolMode.Stamp:
                        return Resources.SelectAllStamps;
                    case global::ToolsManager.ToolMode.Step:
                        return Resources.SelectAllSteps;
                    case global::ToolsManager.ToolMode.Text:
                        return Resources.SelectAllText;
                    case global::ToolsManager.ToolMode.Cursor:
                        return Resources.SelectAllCursor;
                    // Reached for any mode not listed above, including Favorites when it is itself
                    // the selected mode.
                    default:
                        return string.Empty;
                }
            }
        }

        public int? SelectionCount
        {
            get { return _selectionCount; }
            set
            {
                // The dependent text is re-raised only when SetProperty reports that the value
                // actually changed.
                if (SetProperty(ref _selectionCount, value))
                {
                    OnPropertyChanged(nameof(SelectionCountText));
                }
            }
        }
        public string SelectionCountText
        {
            get
            {
                // A count of 0 gives the nothing-found text and 1 the singular text. Null or any
                // negative count gives an empty string. Any other value fills the plural format;
                // for example, 5 is inserted into SelectAllResults.
                switch (_selectionCount)
                {
                    case 0:
                        return Resources.SelectAllNothingFound;
                    case 1:
                        return Resources.SelectAllResult;
                    case null:
                    case int count when count < 0:
                        return string.Empty;
                    default:
                        return string.Format(CultureInfo.CurrentCulture, Resources.SelectAllResults, _selectionCount);
                }
            }
        }

        public global::ToolsManager.ToolMode CurrentToolMode
        {
            get { return _currentToolMode; }
            set
            {
                if (SetProperty(ref _currentToolMode, value))
                {
                    // ButtonText depends on both tool modes through CurrentTool, so each setter
                    // must announce it.
                    OnPropertyChanged(nameof(ButtonText));
                }
            }
        }
        public global::ToolsManager.ToolMode SelectedToolMode
        {
            get { return _selectedToolMode; }
            set
            {
                if (SetProperty(ref _selectedToolMode, value))
                {
                    OnPropertyChanged(nameof(ButtonText));
                }
            }
        }

        /// <summary>
        /// Clearing the count to null empties SelectionCountText through the SelectionCount setter.
        /// </summary>
        public void ResetSelections()
        {
            SelectionCount = null;
        }

        /// <summary>
        /// The command is created once on first access. The lambda reads SelectedToolMode when it
        /// executes, so it uses the mode in effect at click time.
        /// </summary>
        public ICommand SelectAllCommand => _selectAllCommand ?? (_selectAllCommand = new RelayCommand(() => _controlPropertiesController.SelectAllObjects(SelectedToolMode)));
    }
}
