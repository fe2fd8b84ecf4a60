/*
 * One node in a tree of undo stack entries, with a name and child entries. Both raise change
 * notification, so a tree view can bind to them.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using CodeGeneration;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.Menu.Debug;

[GenerateInteropDataObject(StringType.XamlString)]
[ExcludeFromCodeCoverage]
public class UndoStackEntry : ViewModelBase
{
    private string _name;
    private ObservableCollection<UndoStackEntry> _children;

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public ObservableCollection<UndoStackEntry> Children
    {
        get => _children;
        set => SetProperty(ref _children, value);
    }
}
