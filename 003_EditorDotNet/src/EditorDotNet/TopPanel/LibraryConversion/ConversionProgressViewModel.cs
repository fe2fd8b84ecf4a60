/*
 * Holds what a conversion progress view binds to: a completed count out of a total, a title, a
 * header text and a close-button setting. Each setter goes through SetProperty, so the view
 * updates whenever a value is assigned.
 */
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.LibraryConversion;

public class ConversionProgressViewModel : ViewModelBase
{
    private int _completedItems;
    private int _totalItems;
    private string _conversionTitle;
    private string _conversionHeaderText;
    /// <summary>
    /// This is a string, not a bool, so whatever binds to ShowCloseButton receives text.
    /// </summary>
    private string _showCloseButton;

    public int CompletedItems
    {
        get => _completedItems;
        set => SetProperty(ref _completedItems, value);
    }

    public int TotalItems
    {
        get => _totalItems;
        set => SetProperty(ref _totalItems, value);
    }

    public string ConversionTitle
    {
        get => _conversionTitle;
        set => SetProperty(ref _conversionTitle, value);
    }

    public string ConversionHeaderText
    {
        get => _conversionHeaderText;
        set => SetProperty(ref _conversionHeaderText, value);
    }

    public string ShowCloseButton
    {
        get => _showCloseButton;
        set => SetProperty(ref _showCloseButton, value);
    }
}
