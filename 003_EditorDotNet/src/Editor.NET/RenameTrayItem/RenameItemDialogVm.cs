using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.RenameTrayItem
{
    /// <summary>
    /// Dialog used for renaming a tray item.
    /// </summary>
    internal class RenameItemDialogVm : ViewModelBase
    {
        private string _name;

        /// <summary>
        /// New name for tray item
        /// </summary>
        public string NewName
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
    }
}
