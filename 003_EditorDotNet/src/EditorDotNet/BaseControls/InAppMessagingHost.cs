using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet
{
	/// <summary>
	/// Overloads the standard WebBrowser for consistency in in-app messaging
	/// </summary>
	public class InAppMessagingBrowserBehavior : Behavior<WebBrowser>
	{
		public string Url
		{
			get => (string)GetValue(UrlProperty);
			set => SetValue(UrlProperty, value);
		}

		public static readonly DependencyProperty UrlProperty =
			DependencyProperty.Register("Url", typeof(string), typeof(InAppMessagingBrowserBehavior), new PropertyMetadata(null, OnUrlChanged));

		protected override void OnAttached()
		{
			// The first navigation waits for Loaded, since Url may already be set.
			base.AssociatedObject.Loaded += AssociatedObjectLoaded;

			_browserUiHandler = new InAppMessaging.WebBrowserHostUIHandler(base.AssociatedObject);

			//Disable context menu
			_browserUiHandler.IsWebBrowserContextMenuEnabled = false;

			_browserUiHandler.ScriptErrorsSuppressed = true;

			_browserUiHandler.OpenLinksInDefaultBrowser = true;
		}

		/// <summary>
		/// Sets the intitial navigate once the associated object is loaded
		/// </summary>
		private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
		{
			if (!string.IsNullOrEmpty(Url))
			{
				base.AssociatedObject.Navigate(MapVirtualHostNameToFolder(Url));
			}
		}

		private static void OnUrlChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((InAppMessagingBrowserBehavior)sender).OnUrlChanged();
		}

		private void OnUrlChanged()
		{
			var associatedObject = AssociatedObject;

			// Url can be set before attach or load; AssociatedObjectLoaded performs that first
			// navigation instead.
			if (associatedObject != null && associatedObject.IsLoaded
				&& !string.IsNullOrEmpty(Url))
			{
				base.AssociatedObject.Navigate(MapVirtualHostNameToFolder(Url));
			}
		}

		/// <summary>
		/// Virtual hosting is a convenience for urls that are in our content folder but
		/// we don't want the end user to be able to use or update
		/// </summary>
		private static Uri MapVirtualHostNameToFolder (string url)
		{
			if (string.IsNullOrEmpty(url))
				return new Uri("about:blank");

			// Use the URL verbatim if it's already a valid URL.
			if (!url.StartsWith(LocalFiles) && (url.StartsWith(Uri.UriSchemeHttp) || url.StartsWith(Uri.UriSchemeHttps)))
			{
				return new Uri(url);
			}

			var exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// An empty directory, e.g. when there is no assembly location, falls back to a blank
			// page.
			if (string.IsNullOrEmpty(exePath))
			{
				return new Uri("about:blank");
			}

			// Forward slashes keep the joined path parseable as a file URI.
			var baseLocalPath = exePath.Replace('\\', '/');

			if (url.StartsWith(LocalFiles))
			{
				return new Uri(url.Replace(LocalFiles, baseLocalPath));
			}

			// Other urls are appended with no separator, so they must start with "/", e.g.
			// "/page.html".
			return new Uri(baseLocalPath + url);
		}

		private const string LocalFiles = "http://LocalFiles";

		private InAppMessaging.WebBrowserHostUIHandler _browserUiHandler;
	}
}
