/*
 * Builds and opens a styled WPF context menu from a tree of interop menu items, and publishes
 * whether a menu is open through a singleton view model. Show sets that flag to true, builds a
 * fresh menu styled from a shared resource dictionary, fills it recursively, and opens it. Closing
 * the menu sets the flag back to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using WPFCommonControls.Themes;
using WPFCommonViewModel.ViewModel;
using RelayCommand = WPFCommonViewModel.Command.RelayCommand;

namespace EditorDotNet
{
	public class InteropContextMenuVm : ViewModelBase
	{
		/// <summary>
		/// Created once; the private constructor stops other code from making more, so every menu
		/// writes to the same IsOpen.
		/// </summary>
		private static InteropContextMenuVm _instance = new InteropContextMenuVm();
		public static InteropContextMenuVm GetInstance()
		{
			return _instance;
		}

		public bool IsOpen
		{
			get => _isOpen;
			set => SetProperty(ref _isOpen, value);
		}

		private InteropContextMenuVm()
		{
		}

		private bool _isOpen;
	}

	public class InteropContextMenu : IInteropContextMenu
	{
		private static ResourceDictionary _menuDicitionary;
		private ContextMenu _menu;

		public InteropContextMenu()
		{
			// The dictionary is static, so it is loaded on the first construction and reused by
			// every later menu.
			if (_menuDicitionary == null)
			{
				_menuDicitionary = new ResourceDictionary { Source = new Uri("pack://application:,,,/WPFCommonControls;component/control%20styles/MenuDictionary.xaml") };
			}
		}

		public void Show(List<InteropMenuItem> menu, IContextMenuController controller)
		{
			InteropContextMenuVm.GetInstance().IsOpen = true;

			// Each call builds a new menu and stores it in _menu, which context_Closed uses to
			// unsubscribe.
			_menu = new ContextMenu();
			_menu.Resources.MergedDictionaries.Add(_menuDicitionary);
			_menu.Style = _menu.FindResource("ContextMenuStyle") as Style;
			_menu.Margin = new Thickness(3);
			_menu.Effect = new DropShadowEffect { BlurRadius = 2.0, Direction = 270.0, Opacity = 0.6, ShadowDepth = 1.0 };

			PopulateCollection(_menu.Items, menu, controller);
			
			_menu.IsOpen = true;
			_menu.Closed += context_Closed;
		}

		void context_Closed(object sender, RoutedEventArgs e)
		{
			_menu.Closed -= context_Closed;
			InteropContextMenuVm.GetInstance().IsOpen = false;
		}

		private void PopulateCollection(ItemCollection items, IEnumerable<InteropMenuItem> menu, IContextMenuController controller)
		{
			foreach (InteropMenuItem m in menu)
			{
				// An Id of 0 becomes a separator. A negative Id becomes an item with no command,
				// and a positive Id gets a command.
				if (m.Id == 0)
				{
					items.Add(new Separator());
				}
				else
				{
					var header = m.Header;
					// For example, "Copy\tCtrl+C" becomes "Copy".
					if (header.Contains('\t'))
					{
						// remove the hotkey text from the header
						header = header.Substring(0, header.IndexOf('\t'));
					}
					// Replacing '&' with '_' turns "&File" into "_File", which WPF reads as an
					// access key.
					var newMenuItem = new MenuItem
					{
						Header = header.Replace('&', '_'),
						IsChecked = m.Checked
					};
					if (m.Id > 0)
					{
						newMenuItem.Command = CreateCommand(m, controller);
					}
					// Children is read without a null check, so it must be set on every item that
					// is not a separator.
					if (m.Children.Count > 0)
					{
						PopulateCollection(newMenuItem.Items, m.Children, controller);
					}
					items.Add(newMenuItem);
				}
			}
		}

		private ICommand CreateCommand(InteropMenuItem item, IContextMenuController controller)
		{
			// With no controller the item still shows but runs nothing. CanExecute reads
			// item.Enabled each time it is queried.
			if (controller != null)
			{
				// binding to IsEnabled doesn't always work - sometimes it just doesn't get the right state
				return new RelayCommand(() => controller.Execute(item.Id), () => item.Enabled);
			}
			return null;
		}
	}
}
