using System;
using System.Collections.Generic;
using WPFCommonViewModel.ViewModel;

namespace Library.UI
{
    /// <summary>A category of the library's navigation tree: which files the library view shows.</summary>
    public abstract class CategoryItemViewModel : ViewModelBase
    {
        public string Name { get; set; }

        /// <summary>True when a file with these keywords belongs to the category.</summary>
        public abstract bool Includes(IReadOnlyList<string> keywords);
    }

    /// <summary>Every file of the library.</summary>
    public sealed class AllFileTypeItemViewModel : CategoryItemViewModel
    {
        public override bool Includes(IReadOnlyList<string> keywords) => true;
    }

    /// <summary>The files tagged <see cref="CategoryItemViewModel.Name"/>.</summary>
    public sealed class TagItemViewModel : CategoryItemViewModel
    {
        public override bool Includes(IReadOnlyList<string> keywords) => Matches(keywords, TagPrefix.None, Name);

        internal static bool Matches(IReadOnlyList<string> keywords, TagPrefix prefix, string name)
        {
            foreach (var keyword in keywords)
            {
                if (TagPrefix.FromString(keyword, out var value) == prefix && string.Equals(value, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>The files captured from the application <see cref="CategoryItemViewModel.Name"/>.</summary>
    public sealed class ApplicationItemViewModel : CategoryItemViewModel
    {
        public override bool Includes(IReadOnlyList<string> keywords) => TagItemViewModel.Matches(keywords, TagPrefix.Application, Name);
    }
}
