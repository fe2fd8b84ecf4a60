using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Style = System.Windows.Style;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// This control provides a recent-fonts pane on the drop-down, in addition to a full list.
    /// </summary>
    public class FontComboBox : ComboBox
    {
        public static readonly DependencyProperty SelectedFontProperty;
        private bool _stopFiringSelectionChanged;
        private string _selectionBeforeOpen;

        public event EventHandler FontSelected;

        static FontComboBox()
        {
            // An empty name is the default, and FontIndexConverter maps it to index -1, meaning no
            // selection.
            SelectedFontProperty = DependencyProperty.Register("SelectedFont", typeof(string), typeof(FontComboBox), new PropertyMetadata(""));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FontComboBox), new FrameworkPropertyMetadata(typeof(FontComboBox)));
        }

        public FontComboBox()
        {
            Loaded += FontComboBox_Loaded;
        }

        private void FontComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooking here means a second Loaded event does not attach the handlers again or
            // rebuild the items.
            Loaded -= FontComboBox_Loaded;
            DropDownOpened += FontComboBox_DropDownOpened;
            DropDownClosed += FontComboBox_DropDownClosed;
            SelectionChanged += FontComboBox_SelectionChanged;
            // Items must be filled before the binding below is set, because the converter looks up
            // the index in Items when the binding first evaluates.
            PopulateFonts();
            var binding = new Binding("SelectedFont")
            {
                Converter = new FontIndexConverter(Items),
                Source = this,
                Mode = BindingMode.TwoWay
            };
            // This is two-way. Picking an item writes its name into SelectedFont, and setting
            // SelectedFont selects the matching index.
            BindingOperations.SetBinding(this, SelectedIndexProperty, binding);
        }

        /// <summary>
        /// SelectedFont property provides a name (string) instead of a FontFamily object.
        /// </summary>
        public string SelectedFont
        {
            get { return (string)GetValue(SelectedFontProperty); }
            set { SetValue(SelectedFontProperty, value); }
        }

        private void PopulateFonts()
        {
            // add the recent-fonts header and list
            var recentFontsHeader = new ComboBoxItem()
            {
                Content = SnagitCommonDotNetRes.Resources.FontComboRecentFonts,
                Style = (Style)FindResource("FontComboHeaderItem"),
            };
            // The header's visibility follows the recent list's Count, so it updates as fonts are
            // added.
            BindingOperations.SetBinding(recentFontsHeader, VisibilityProperty, new Binding("Count") { Source = FontUtils.RecentFontFamilies, Converter = new RecentFontVisibilityConverter() });
            var recentFonts = new CollectionContainer();
            BindingOperations.SetBinding(recentFonts, CollectionContainer.CollectionProperty, new Binding(".") { Source = FontUtils.RecentFontFamilies });

            // add the full-fonts header and list
            var allFontsHeader = new ComboBoxItem()
            {
                Content = SnagitCommonDotNetRes.Resources.FontComboAllFonts,
                Style = (Style)FindResource("FontComboHeaderItem")
            };
            var allFonts = new CollectionContainer();
            BindingOperations.SetBinding(allFonts, CollectionContainer.CollectionProperty, new Binding(".") { Source = FontUtils.AvailableFontFamilies });

            // connect the lists
            ItemsSource = new CompositeCollection() { recentFontsHeader, recentFonts, allFontsHeader, allFonts };
        }

        private void FontComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // we have to invoke this event manually because some weirdness in WPF doesn't update the source text.
            if (!_stopFiringSelectionChanged)
            {
                FontSelected?.Invoke(sender, EventArgs.Empty);
            }
        }

        private void FontComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // add the user-selected font to the top of the recent-fonts list
            // have to wait for the selection to update, which occurs after this event
            void AddSelectionToRecent()
            {
                var font = SelectedItem as string;
                // Only a changed choice is recorded, so opening and closing without picking leaves
                // the recent order as it was.
                if (font != _selectionBeforeOpen)
                {
                    FontUtils.RecentFontFamilies.Add(font);
                    FontUtils.SaveRecentFonts();
                }
            }
            // ContextIdle runs after the pending selection update, so SelectedItem holds the newly
            // picked font by then.
            Dispatcher.BeginInvoke(new Action(AddSelectionToRecent), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        private void FontComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // record the currently-selected font, so we can determine if it's changed when we close
            _selectionBeforeOpen = SelectedItem as string;

            // select the currently-selected font (if it's in the lists)
            _stopFiringSelectionChanged = true;
            // The flag keeps the index reset and rebind from raising FontSelected when the user
            // has picked nothing.
            SelectFontInRecentList();
            _stopFiringSelectionChanged = false;
        }

        /// <summary>
        /// WPF ComboBox doesn't automatically track changes in its item source,
        /// so if we select a new item at the top of the list before opening, then we need to manually update the SelectedIndex binding.
        /// Otherwise, the combobox updates its text but doesn't update its selection styling.
        /// </summary>
        private void SelectFontInRecentList()
        {
            // the control is created in XAML, which connects the binding
            // if we force a refresh, then we have to manually refresh the binding
            var binding = BindingOperations.GetBinding(this, SelectedIndexProperty);

            // this should happen only for a very brief instant, during which WPF updates the index internally
            // the only possibly-visible side effect is that we temporarily lose the binding to the SelectedFont property
            if (binding != null)
            {
                BindingOperations.ClearBinding(this, SelectedIndexProperty);
                // Setting -1 first forces a real change. Reapplying the binding then recomputes
                // the index, even if the font keeps the same name but has moved to a new position.
                this.SetCurrentValue(SelectedIndexProperty, -1);
                BindingOperations.SetBinding(this, SelectedIndexProperty, binding);
                // This pulls SelectedFont through the converter again. A font just moved to the
                // top of the recent list resolves to its new, earlier index.
                BindingOperations.GetBindingExpression(this, SelectedIndexProperty).UpdateTarget();
            }
        }
    }
}
