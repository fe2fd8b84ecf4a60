/*
 * Holds separate undo and redo collections of entries for a debug view. Both start empty rather
 * than null, so bindings see a list before anything is assigned.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.Menu.Debug;

[ExcludeFromCodeCoverage]
internal sealed class UndoStackVm : ViewModelBase
{
    private ObservableCollection<UndoStackEntry> _undoStack = new();
    private ObservableCollection<UndoStackEntry> _redoStack = new();

    public ObservableCollection<UndoStackEntry> UndoStack
    {
        get => _undoStack;
        set => SetProperty(ref _undoStack, value);
    }

    public ObservableCollection<UndoStackEntry> RedoStack
    {
        get => _redoStack;
        set => SetProperty(ref _redoStack, value);
    }
}
