/*
 * Binds one onboarding checkbox to a boolean stored in the registry. The constructor reads the
 * stored value, setting IsChecked writes it back only when it changes, and RefreshCheckedState
 * reads it again.
 */
using SnagitCommonDotNet.Registry;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.Onboarding
{
    internal sealed class OnboardingItemVm : ViewModelBase
    {
        private readonly BoolItem _registryValue;
        private bool _isChecked;

        public OnboardingItemVm(OnboardingType onboardingType, string title, BoolItem registryValue)
        {
            _registryValue = registryValue;
            OnboardingType = onboardingType;
            Title = title;
            IsChecked = RegistryConfig.GetValue(_registryValue);
        }

        public OnboardingType OnboardingType { get; }
        public string Title { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if(SetProperty(ref _isChecked, value, nameof(IsChecked)))
                {
                    RegistryConfig.SetValue(_registryValue, value);
                }
            }
        }

        public void RefreshCheckedState()
        {
            // Sets the field directly instead of going through IsChecked, so a value just read is
            // not written back to the registry; a change notification still fires if it differs.
            SetProperty(ref _isChecked, RegistryConfig.GetValue(_registryValue), nameof(IsChecked));
        }
    }
}
