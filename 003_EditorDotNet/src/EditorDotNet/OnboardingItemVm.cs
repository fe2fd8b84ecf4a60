/*
 * View model for one onboarding topic: its display text, the HTML or video path it shows, and the
 * commands its page buttons trigger. Whether the topic has been seen is not cached. It lives under
 * a registry key given at construction, so a value written there by other code is picked up once
 * RefreshCheckedState raises a change notice.
 */
using SnagitCommonDotNet.Registry;
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet
{
  public class OnboardingItemVm : ViewModelBase
  {
    private readonly BoolItem _registryValue;
    private string _header;
    private string _videoFilePath;
    private string _htmlDocumentPath;
    private string _title;
    private string _overview;
    private ICommand _gotItCommand;
    private ICommand _learnMoreCommand;
    private ICommand _buyNowCommand;

    public OnboardingItemVm(OnboardingType type, BoolItem registryValue)
    {
      OnboardingType = type;
      _registryValue = registryValue;
    }

    public OnboardingType OnboardingType { get; private set; }
    public string Header 
    { 
      get => _header;
      set { SetProperty(ref _header, value); }
    }

    public bool IsChecked 
    { 
      // Reads the registry on every get; the setter writes straight through and always raises a
      // change notice, even when the value is unchanged.
      get => (bool) RegistryConfig.GetValue(_registryValue);
      set
      {
        RegistryConfig.SetValue(_registryValue, value);
        OnPropertyChanged();
      }
    }

    public string VideoFilePath 
    {
      get => _videoFilePath;
      set { SetProperty(ref _videoFilePath, value); }
    }

    public string HtmlDocumentPath
    {
      get => _htmlDocumentPath;
      set { SetProperty(ref _htmlDocumentPath, value); }
    }

    public string Title 
    {
      get => _title;
      set { SetProperty(ref _title, value); }
    }

    public string Overview 
    {
      get => _overview;
      set { SetProperty(ref _overview, value); }
    }

    public ICommand GotItCommand 
    {
      get => _gotItCommand;
      set { SetProperty(ref _gotItCommand, value); }
    }

    public ICommand LearnMoreCommand 
    {
      get => _learnMoreCommand;
      set { SetProperty(ref _learnMoreCommand, value); }
    }

    public ICommand BuyNowCommand
    {
      get => _buyNowCommand;
      set { SetProperty(ref _buyNowCommand, value); }
    }

    public void RefreshCheckedState()
    {
      // Lets bindings re-read IsChecked after the registry value was changed elsewhere.
      OnPropertyChanged(nameof(IsChecked));
    }
  }
}
