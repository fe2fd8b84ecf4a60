/*
 * Holds the tool themes and splits them for display into a default group and a non-default group,
 * each sorted by name. Every change to Themes rebuilds both groups, so bindings are notified. When
 * the non-default group has entries, a separator made by CreateSeparator comes first. The commands
 * are set from outside and are only exposed here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using SnagitCommonDotNet.ExceptionReporter;
using WPFCommonControls.ExtensionMethods;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolThemes
{
	public class ToolThemesVm : ViewModelBase
	{
		private ObservableCollection<ToolThemeDataVm> _defaultThemes = new ObservableCollection<ToolThemeDataVm>();
		private ObservableCollection<ToolThemeDataVm> _nonDefaultThemes = new ObservableCollection<ToolThemeDataVm>();
		private ToolThemeDataVm _currentToolTheme;

		public ObservableCollection<ToolThemeDataVm> Themes { get; } = new ObservableCollection<ToolThemeDataVm>();

		public ObservableCollection<ToolThemeDataVm> ThemeMenuItems { get; } = new ObservableCollection<ToolThemeDataVm>();

		/// <summary>
		/// Until Themes first changes, both groups stay empty.
		/// </summary>
		public ToolThemesVm()
		{
			Themes.CollectionChanged += ThemesOnCollectionChanged;
		}

		/// <summary>
		/// A separator is a theme entry with an empty Guid and an empty name.
		/// </summary>
		public static ToolThemeDataVm CreateSeparator()
		{
			return new ToolThemeDataVm(Guid.Empty) { Name = string.Empty };
		}

		private void ThemesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Null entries drop out here, because a null IsDefault is equal to neither true nor
			// false.
			DefaultThemes = Themes.ToList().Where(theme => theme?.IsDefault == true)
				.OrderBy(theme => theme.Name).ToObservableCollection();
			// Clearing first matters when no non-default themes remain: the property is not
			// reassigned then, so only this Clear empties the bound list.
			NonDefaultThemes.Clear();
			List<ToolThemeDataVm> removedNonDefaultThemes = Themes.ToList().Where(theme => theme?.IsDefault == false)
				.OrderBy(theme => theme.Name).ToList();
			if (removedNonDefaultThemes.Any())
			{
				// For example, non-default themes "B" and "A" become the separator, then "A", then
				// "B".
				removedNonDefaultThemes.Insert(0, CreateSeparator());
				NonDefaultThemes = removedNonDefaultThemes.ToObservableCollection();
			}
		}

		public ObservableCollection<ToolThemeDataVm> DefaultThemes
		{
			get => _defaultThemes;
			private set => SetProperty(ref _defaultThemes, value);
		}

		public ObservableCollection<ToolThemeDataVm> NonDefaultThemes
		{
			get => _nonDefaultThemes;
			private set => SetProperty(ref _nonDefaultThemes, value);
		}

		public ToolThemeDataVm CurrentToolTheme
		{
			get => _currentToolTheme;
			set => SetProperty(ref _currentToolTheme, value);
		}

		public ICommand ToolThemeSelectedCommand { get; set; }
		public ICommand OpenThemeOptionsCommand { get; set; }
		public ICommand EditThemeCommand { get; set; }
		public ICommand DuplicateThemeCommand { get; set; }
		public ICommand ExportThemeCommand { get; set; }
		public ICommand DeleteThemeCommand { get; set; }
	}
}
