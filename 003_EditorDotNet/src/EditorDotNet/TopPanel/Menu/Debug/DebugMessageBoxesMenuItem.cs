/*
 * Builds a debug menu that can raise every message box named by MessageBoxType and
 * ContextualMessageBoxType, grouped into one submenu per MessageBoxCategory. The children are
 * built only when the item first becomes visible, so the constructor does little work. Filling the
 * submenus also records each value's search text in a dictionary, and a search box at the top
 * filters that dictionary on every keystroke. Every leaf command calls ShowMessageBox, which shows
 * the box and then reopens the chain of parent menus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using static TechSmith.DependencyInjection.Dependency;
using WPFCommonViewModel.Command;

namespace EditorDotNet.TopPanel.Menu.Debug;

[ExcludeFromCodeCoverage]
internal sealed class DebugMessageBoxesMenuItem : MenuItem
{
    /// <summary>
    /// The menu item whose header is the search text box; its own submenu holds the current search
    /// results, rebuilt on every keystroke.
    /// </summary>
    private MenuItem _searchBoxMenuItem;

    private readonly IMessageBoxFactory _messageBoxFactory;

    /// <summary>
    /// Maps a value's search text to its leaf menu item; if two values share the same search text,
    /// the later one replaces the earlier.
    /// </summary>
    private readonly Dictionary<string, MenuItem> _searchDataDictionary = [];

    public DebugMessageBoxesMenuItem()
    {
        _messageBoxFactory = DependencyContainer.Resolve<IMessageBoxFactory>();

        Header = "_Message Boxes";
        VerticalContentAlignment = VerticalAlignment.Center;
        HorizontalContentAlignment = HorizontalAlignment.Center;

        // Implicit styles are keyed by exact type, so this subclass would not pick up the MenuItem
        // style on its own.
        SetResourceReference(StyleProperty, typeof(MenuItem));

        IsVisibleChanged += OnIsVisibleChanged;
    }

    private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // The Items check skips a second build if Initialize was already called directly.
        // Unsubscribing means the build runs at most once.
        if (IsVisible && Items.IsEmpty)
        {
            IsVisibleChanged -= OnIsVisibleChanged;
            Initialize();
        }
    }

    /// <summary>
    /// Call this at most once: a second call would add another search box and another full set of
    /// categories.
    /// </summary>
    public void Initialize()
    {
        // Cache new MenuItems to populate the debug message box categories
        List<MenuItem> categoryMenus = Enum
                                       .GetValues(typeof(MessageBoxCategory))
                                       .Cast<Enum>()
                                       .Select(category => new MenuItem
                                                           {
                                                               Header = category,
                                                               VerticalContentAlignment = VerticalAlignment.Center,
                                                               HorizontalContentAlignment = HorizontalAlignment.Center
                                                           })
                                       .ToList();

        // Populate categories with the related enum values
        AddMenuItems(typeof(MessageBoxType), categoryMenus);

        // Contextual values go into the same category submenus as the plain message box values.
        AddMenuItems(typeof(ContextualMessageBoxType), categoryMenus);

        // The search box is added before any category, so it is the first entry in the menu.
        AddSearchBoxItem();

        // Finally, add the populated categories to the debug control
        foreach (MenuItem category in categoryMenus.Where(x => x.Items.IsEmpty == false))
        {
            // Only categories that received at least one value are shown; a category no value maps
            // to is dropped.
            Items.Add(category);
        }
    }

    private void AddSearchBoxItem()
    {
        TextBox textBox = new()
                          {
                              Width = 150,
                              Height = 20,
                              FontSize = 11,
                              VerticalAlignment = VerticalAlignment.Center,
                              HorizontalAlignment = HorizontalAlignment.Left,
                              VerticalContentAlignment = VerticalAlignment.Center,
                              TextWrapping = TextWrapping.NoWrap
                          };
        textBox.TextChanged += OnSearchBoxTextChanged;

        // StaysOpenOnClick keeps the menu open when the user clicks into the text box.
        _searchBoxMenuItem =
            new MenuItem
            {
                StaysOpenOnClick = true,
                Height = 24,
                Padding = new Thickness(0),
                Header = textBox
            };

        Items.Add(_searchBoxMenuItem);
    }

    private void OnSearchBoxTextChanged(object sender, TextChangedEventArgs e)
    {
        // Results are rebuilt from scratch on each change, so blank or whitespace text leaves the
        // result list empty.
        _searchBoxMenuItem.Items.Clear();

        string searchText = ((TextBox)e.Source).Text;
        if (string.IsNullOrWhiteSpace(searchText))
        {
            return;
        }

        // Case-insensitive substring match on the key: typing "SAVE" matches any key that contains
        // "save".
        IEnumerable<MenuItem> matchingMenuItems = _searchDataDictionary.Where(x => x.Key.AsSpan().Contains(searchText.AsSpan(), StringComparison.OrdinalIgnoreCase))
                                                                       .Select(x => x.Value);

        foreach (MenuItem matchingMenuItem in matchingMenuItems)
        {
            // The copy reuses the original command, but its parameter is the search item, so after
            // a box is shown it is the search menu that reopens.
            MenuItem menuItem = new()
                                {
                                    Header = matchingMenuItem.Header,
                                    Command = matchingMenuItem.Command,
                                    CommandParameter = _searchBoxMenuItem,
                                    OverridesDefaultStyle = true
                                };

            _searchBoxMenuItem.Items.Add(menuItem);
            // The results submenu opens only once there is at least one match.
            _searchBoxMenuItem.IsSubmenuOpen = true;
        }
    }

    private void AddMenuItems(Type enumType, IReadOnlyCollection<MenuItem> categoryMenus)
    {
        foreach (Enum enumValue in Enum.GetValues(enumType).Cast<Enum>())
        {
            MessageBoxDescriptionAttribute descriptionAttribute = GetMessageBoxDescriptionAttribute(enumValue);
            // A value with no description attribute falls into the default (zero)
            // MessageBoxCategory.
            MessageBoxCategory category = descriptionAttribute?.Category ?? default;

            // First throws if no category submenu has this category as its header.
            MenuItem categoryMenu = categoryMenus.First(x => (MessageBoxCategory)x.Header == category);

            MenuItem menuItem = new()
                                {
                                    Header = enumValue,
                                    Command = new RelayCommand<MenuItem>(parentMenuItem => ShowMessageBox(parentMenuItem, enumValue)),
                                    CommandParameter = categoryMenu,
                                    VerticalContentAlignment = VerticalAlignment.Center,
                                    HorizontalContentAlignment = HorizontalAlignment.Center
                                };

            categoryMenu.Items.Add(menuItem);

            string searchData = descriptionAttribute?.GetSearchData();
            if (string.IsNullOrEmpty(searchData) == false)
            {
                // Values with null or empty search text are never searchable.
                _searchDataDictionary[searchData] = menuItem;
            }
        }
    }

    private void ShowMessageBox(MenuItem parentMenuItem, Enum enumValue)
    {
        // Enum.GetValues() gets all of the MessageBoxTypes as a collection of type object. We do not have an Enum type to cast to 
        // because the enumeration type is known only at run time. switch pattern matching is the best way to grab the type, as multiple
        // message box factory show methods are overloaded by message box type.
        switch (enumValue)
        {
            case MessageBoxType messageBoxType:
                _messageBoxFactory.ShowMessageBox(messageBoxType);
                break;
            case ContextualMessageBoxType contextualMessageBoxType:
                // Contextual boxes always get the same fixed two-string argument array.
                _messageBoxFactory.ShowContextualMessageBox(contextualMessageBoxType, ["<placeholder>", "<placeholder>",]);
                break;
        }

        // MenuItem collapses after firing the mouse click that calls this method, so re-open parent menu items to show user where they are
        while (parentMenuItem != null)
        {
            parentMenuItem.IsSubmenuOpen = true;
            // The walk stops at the first parent that is not a MenuItem, such as the enclosing
            // menu.
            parentMenuItem = parentMenuItem.Parent as MenuItem;
        }
    }

    /// <summary>
    /// Reads the attribute from the enum field whose name is the value's ToString result, and
    /// returns the first one or null.
    /// </summary>
    private static MessageBoxDescriptionAttribute GetMessageBoxDescriptionAttribute(Enum enumValue)
    {
        if (enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(MessageBoxDescriptionAttribute), false) is MessageBoxDescriptionAttribute[] attributes)
        {
            return attributes.FirstOrDefault();
        }

        return null;
    }
}
