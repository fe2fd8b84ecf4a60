/*
 * Small helpers for WPF windows, observable collections and directory path strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace SnagitCommonDotNet.Utilities
{
	public static class ExtensionMethods
	{
		/// <summary>
		/// Sorts in place with Move, so bound views see moves rather than a reset; OrderBy is
		/// stable, and each item is moved to its sorted index in turn. Example: [c,a,b] sorts to
		/// [a,b,c]: a moves 1→0 giving [a,c,b], b moves 2→1 giving [a,b,c], and c stays at 2.
		/// </summary>
		public static void Sort<T, TU>(this ObservableCollection<T> collection, Func<T, TU> func)
		{
			List<T> sorted = collection.OrderBy(func).ToList();
			foreach (T item in sorted)
			{
				collection.Move(collection.IndexOf(item), sorted.IndexOf(item));
			}
		}

		public static void RestoreAndActivate(this Window window)
		{
			if (window.WindowState == WindowState.Minimized)
			{
				window.WindowState = WindowState.Normal;
			}
			window.Activate();
		}

		/// <summary>
		/// Sets a native window handle as owner through WindowInteropHelper; ShowDialog blocks
		/// until the dialog closes, and only then is the owner cleared.
		/// </summary>
		public static bool? ShowDialog(this Window window, IntPtr owner)
		{
			WindowInteropHelper helper = new WindowInteropHelper(window);
			helper.Owner = owner;
			bool? dialogResult = window.ShowDialog();
			helper.Owner = IntPtr.Zero;

			return dialogResult;
		}

		public static bool? ShowDialog(this Window window, Window owner)
		{
			window.Owner = owner;
			return window.ShowDialog();
		}

		public static void Show(this Window window, IntPtr owner)
		{
			WindowInteropHelper helper = new WindowInteropHelper(window);
			helper.Owner = owner;
			window.Show();
			helper.Owner = IntPtr.Zero;
		}

		public static void Show(this Window window, Window owner)
		{
			window.Owner = owner;
			window.Show();
		}

		/// <summary>
		/// Strips every trailing \ and /, so C:\dir\\ becomes C:\dir.
		/// </summary>
		public static string TrimBackslash(this string str)
		{
			return str.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		}

		/// <summary>
		/// Guarantees exactly one trailing separator: C:\dir/ becomes C:\dir\, and an empty string
		/// becomes a lone \.
		/// </summary>
		public static string AddBackslash(this string str)
		{
			return $"{str.TrimBackslash()}{Path.DirectorySeparatorChar}";
		}
	}
}
