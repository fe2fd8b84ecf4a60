using System.Collections.ObjectModel;
using System.Linq;

namespace EditorDotNet.Onboarding
{
    /// <summary>One tab of the learning centre (getting started, learn, what's new) and its tutorials.</summary>
    internal sealed class LearningCenterTabVm
    {
        public LearningCenterTabVm(LearningCenterTabType tabType, string title, params OnboardingItemVm[] items)
        {
            TabType = tabType;
            Title = title;
            Items = new ObservableCollection<OnboardingItemVm>(items);
        }

        public LearningCenterTabType TabType { get; }

        public string Title { get; }

        public ObservableCollection<OnboardingItemVm> Items { get; }

        /// <summary>Every tutorial of the tab is seen (buying is not a tutorial).</summary>
        public bool IsCompleted => Items.Where(i => i.OnboardingType != OnboardingType.Buy).All(i => i.IsChecked);
    }
}
