using System.Windows;
using System.Windows.Controls;

namespace Library.UI
{
    /// <summary>
    /// The library's navigation tree: lists the categories of the <see cref="LibraryViewModel"/> it is given as
    /// DataContext and shows the one the user picks.
    /// </summary>
    public class CustomTreeView : TreeView
    {
        public CustomTreeView()
        {
            DisplayMemberPath = nameof(CategoryItemViewModel.Name);
            DataContextChanged += (s, e) => ItemsSource = (e.NewValue as LibraryViewModel)?.Categories;
            SelectedItemChanged += (s, e) =>
            {
                if (e.NewValue is CategoryItemViewModel category && DataContext is LibraryViewModel library)
                {
                    library.RefreshCategory(category);
                }
            };
        }
    }
}
