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
        private int? _selectionCount = null;
        private ICommand _selectAllCommand;

        public SelectAllVm(IPaintControlPropertiesController controlPropertiesController)
        {
            _controlPropertiesController = controlPropertiesController;
        }

        public string ButtonText
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.SelectAllButtonText, CurrentTool);
            }
        }

        private string CurrentTool
        {
            get
            {
                ToolsManager.ToolMode tool = CurrentToolMode == ToolsManager.ToolMode.Favorites ? SelectedToolMode : CurrentToolMode;

                switch (tool)
                {
                    case ToolsManager.ToolMode.Arrow:
                        return Resources.SelectAllArrow;
                    case ToolsManager.ToolMode.Blur:
                        return Resources.SelectAllBlur;
                    case ToolsManager.ToolMode.Callouts:
                        return Resources.SelectAllCallout;
                    case ToolsManager.ToolMode.Highlight:
                        return Resources.SelectAllHighlighter;
                    case ToolsManager.ToolMode.Line:
                        return Resources.SelectAllLine;
                    case ToolsManager.ToolMode.Magnify:
                        return Resources.SelectAllMagnify;
                    case ToolsManager.ToolMode.Pen:
                        return Resources.SelectAllPen;
                    case ToolsManager.ToolMode.Shape:
                        return Resources.SelectAllShape;
                    case ToolsManager.ToolMode.SimplifiedUI:
                        return Resources.SelectAllSimplify;
                    case ToolsManager.ToolMode.Stamp:
                        return Resources.SelectAllStamps;
                    case ToolsManager.ToolMode.Step:
                        return Resources.SelectAllSteps;
                    case ToolsManager.ToolMode.Text:
                        return Resources.SelectAllText;
                    case ToolsManager.ToolMode.Cursor:
                        return Resources.SelectAllCursor;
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

        public ToolsManager.ToolMode CurrentToolMode { get; set; }
        public ToolsManager.ToolMode SelectedToolMode { get; set; }

        public void ResetSelections()
        {
            SelectionCount = null;
        }

        public ICommand SelectAllCommand => _selectAllCommand ?? (_selectAllCommand = new RelayCommand(() => _controlPropertiesController.SelectAllObjects(SelectedToolMode)));
    }
}
