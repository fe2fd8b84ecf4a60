/*
 * Creates the HudWindow lazily on the first Show and keeps that one instance. Its DataContext is a
 * HudWindowViewModel that outlives any window. Data contexts, title, position and custom resources
 * go to that view model or to a cached field, so values set before a window exists apply once Show
 * creates it. The window reference is cleared whenever the window closes, whether through Close,
 * the Closed handler or an uncancelled Closing, and the next Show then builds a fresh window.
 * Closing, minimize, restore and activation are re-raised as the wrapper's own events, with the
 * wrapper as sender.
 */
using System;
using System.ComponentModel;
using System.Windows;
using WPFCommonControls.ViewModels;

namespace RecorderUI
{
	/// <summary>
	/// Abstraction around the Hud windows. This window is owned by RecorderUI, but by abstracting it
	/// away, implementors may create their own custom Hud windows based on RecorderUI without having
	/// to reference a window directly.
	/// </summary>
	public class HudWindowWrapper : IHudWindow
	{
		private readonly HudWindowViewModel _windowViewModel;
		private HudWindow _hudWindow;
		private ResourceDictionary _customResources;

		public HudWindowWrapper()
		{
			_windowViewModel = new HudWindowViewModel();
		}

		public Window GetWindow()
		{
			return _hudWindow;
		}

		public Window Owner
		{
			get { return _hudWindow?.Owner; }
			set
			{
				if (_hudWindow != null)
				{
					_hudWindow.Owner = value;
				}
			}
		}

		public void SetSelectionViewModel(RectangleViewModel selectionRectViewModel)
		{
			_windowViewModel.RecordingAreaPoints = selectionRectViewModel;
		}

		public void Show(RectangleViewModel selectionRectViewModel, Window owner = null)
		{
			// This may set owner to null when the owner refuses activation. The owner ?? fallback
			// further down then keeps the window's current owner.
			HandleClosedWindow(ref owner);
			if (_hudWindow == null)
			{
				_hudWindow = new HudWindow { Owner = owner, DataContext = _windowViewModel };
				_hudWindow.CustomResourceHolder.Resources = _customResources;

				_hudWindow.Closed += (sender, args) => _hudWindow = null;
				_hudWindow.Closing += HudWindowClosing;
				_hudWindow.StateChanged += WindowStateChanged;
				_hudWindow.Activated += WindowActivated;
			}

			_windowViewModel.RecordingAreaPoints = selectionRectViewModel;
			// A null owner leaves any existing owner in place instead of detaching the window.
			_hudWindow.Owner = owner ?? _hudWindow.Owner;
			_hudWindow.Visibility = Visibility.Visible;
			_hudWindow.Show();
			_hudWindow.Activate();
		}

		public void Hide()
		{
			if (_hudWindow != null)
			{
				// Keeps the instance, so the next Show only has to make it visible again.
				_hudWindow.Visibility = Visibility.Hidden;
			}
		}
		public void Close()
		{
			_hudWindow?.Close();
			_hudWindow = null;
		}

		/// <summary>
		/// Takes owner by ref so that Show sees the null when activation fails.
		/// </summary>
		private void HandleClosedWindow(ref Window owner)
		{
			// If the owner window is inactive, try to reactivate it. This fixes an odd behavior on Win8
			// where the main tab would remain grayed out if the user hit Rec on a modal window.
			if ((owner != null) && (!owner.IsActive) && !owner.Activate())
			{
				owner = null;
			}
		}

		public ResourceDictionary CustomResources
		{
			get { return _customResources; }
			set
			{
				// Cached so that a window created later picks it up in Show.
				_customResources = value;
				if (_hudWindow?.CustomResourceHolder != null)
				{
					_hudWindow.CustomResourceHolder.Resources = value;
				}
			}
		}
		public object DataContext
		{
			get { return _windowViewModel.HudDataContext; }
			set { _windowViewModel.HudDataContext = value; }
		}

		public object MiniHudDataContext
		{
			get { return _windowViewModel.MiniHudDataContext; }
			set { _windowViewModel.MiniHudDataContext = value; }
		}

		public bool IsMiniHudAvailable
		{
			get { return _windowViewModel.IsMiniHudAvailable; }
			set { _windowViewModel.IsMiniHudAvailable = value; }
		}

		public bool IsMiniHudActive
		{
			get { return _windowViewModel.ShowingMiniHud; }
		}

		public bool IsEnabled
		{
			get { return _windowViewModel.IsEnabled; }
			set { _windowViewModel.IsEnabled = value; }
		}

		public Point? CustomPosition
		{
			get { return _windowViewModel.CustomPosition; }
			set { _windowViewModel.CustomPosition = value; }
		}

		public string WindowTitle
		{
			get { return _windowViewModel.Title; }
			set
			{
				_windowViewModel.Title = value;
				// A null or empty title hides the window from the taskbar; any other title shows
				// it there.
				_windowViewModel.ShowInTaskbar = !String.IsNullOrEmpty(value);
			}
		}

		public bool IsMinimized {
			// With no window the null compares unequal to Minimized, so this reads false.
			get { return _hudWindow?.WindowState == WindowState.Minimized; }
			set
			{
				if (_hudWindow != null)
				{
					_hudWindow.WindowState = value ? WindowState.Minimized : WindowState.Normal;
				}
			}
		}

		public event CancelEventHandler Closing;
		public event EventHandler Minimized;
		public event EventHandler Unminimized;
		public event EventHandler Activated;

		private void HudWindowClosing(object sender, CancelEventArgs args)
		{
			Closing?.Invoke(this, args);
			// Null args or a cancelled close leave the reference and handler in place, so a later
			// close attempt is still reported.
			if (args?.Cancel == false)
			{
				_hudWindow.Closing -= HudWindowClosing;
				_hudWindow = null;
			}
		}

		private void WindowStateChanged(object sender, EventArgs e)
		{
			// A Maximized state raises neither event.
			if (_hudWindow?.WindowState == WindowState.Normal)
			{
				Unminimized?.Invoke(this, EventArgs.Empty);
			}
			else if(_hudWindow?.WindowState == WindowState.Minimized)
			{
				Minimized?.Invoke(this, EventArgs.Empty);
			}
		}

		private void WindowActivated(object sender, EventArgs e)
		{
			Activated?.Invoke(this, EventArgs.Empty);
		}
	}
}
