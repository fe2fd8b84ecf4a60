/*
 * Bindable state for the library conversion banner: the current conversion state and three
 * commands, for start, never and help, that callers assign. Each setter goes through SetProperty,
 * so the view refreshes when the state or a command is replaced.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.LibraryConversion;

public class LibraryConversionBannerViewModel : ViewModelBase
{
    private LibraryConversionState _state;
    private ICommand _startCommand;
    private ICommand _neverCommand;
    private ICommand _helpCommand;

    public LibraryConversionState State
    {
        get => _state;
        set => SetProperty(ref _state, value);
    }

    public ICommand StartCommand
    {
        get => _startCommand;
        set => SetProperty(ref _startCommand, value);
    }

    public ICommand NeverCommand
    {
        get => _neverCommand;
        set => SetProperty(ref _neverCommand, value);
    }

    public ICommand HelpCommand
    {
        get => _helpCommand;
        set => SetProperty(ref _helpCommand, value);
    }
}
