/*
 * Debug window that sends text to the debug menu controller's smart redact test. The view model
 * shows the returned string as its result.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.Menu.Debug;

public partial class SmartRedactTestWindow
{
    public SmartRedactTestWindow()
    {
        InitializeComponent();
    }
}

internal class SmartRedactTestWindowVm : ViewModelBase
{
    private readonly IDebugMenuController _controller;
    private RelayCommand<string> _testCommand;
    private string _resultText;

    public SmartRedactTestWindowVm(IDebugMenuController controller)
    {
        _controller = controller;
    }

    /// <summary>
    /// The command is built on first access and then reused; each run overwrites ResultText with
    /// the controller's answer for the given text.
    /// </summary>
    public RelayCommand<string> TestCommand => _testCommand ?? (_testCommand = new RelayCommand<string>(text => ResultText = _controller.SmartRedactTest(text)));

    public string ResultText
    {
        get => _resultText;
        set => SetProperty(ref _resultText, value);
    }
}
