/*
 * Attaches to a WPF WebBrowser to load a local HTML page and turn clicks on certain links into
 * commands. The page loads once the browser raises Loaded, and again whenever DocumentPath changes
 * after that, by putting the siteoforigin pack URI in front of the path. Each navigation is
 * inspected before it happens. If its target ends in one of the fixed link names, the navigation
 * is cancelled and the matching bound command runs, so the browser stays on the tutorial page.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Input;
using System.Linq;

namespace EditorDotNet
{
  public class OnboardingBrowserViewBehavior : Behavior<WebBrowser>
  {
    private static readonly string LearnMoreUrl = "learn_more";
    private static readonly string GotItUrl = "got_it";
    private static readonly string BuyNowUrl = "";

    public static readonly DependencyProperty DocumentPathProperty =
      DependencyProperty.Register(
        "DocumentPath",
        typeof(string),
        typeof(OnboardingBrowserViewBehavior),
        new PropertyMetadata(null, OnDocumentPathChanged));

    public static readonly DependencyProperty GotItCommandProperty =
      DependencyProperty.Register(
        "GotItCommand",
        typeof(ICommand),
        typeof(OnboardingBrowserViewBehavior),
        new PropertyMetadata((ICommand) null));

    public static readonly DependencyProperty LearnMoreCommandProperty =
      DependencyProperty.Register(
        "LearnMoreCommand",
        typeof(ICommand),
        typeof(OnboardingBrowserViewBehavior),
        new PropertyMetadata((ICommand)null));

    public static readonly DependencyProperty BuyNowCommandProperty =
      DependencyProperty.Register(
        "BuyNowCommand",
        typeof(ICommand),
        typeof(OnboardingBrowserViewBehavior),
        new PropertyMetadata((ICommand)null));


    protected override void OnAttached()
    {
      AssociatedObject.LoadCompleted += AssociatedObjectLoadCompleted;
      AssociatedObject.Navigating += AssociatedObjectNavigating;
      AssociatedObject.Loaded += AssociatedObjectLoaded;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.LoadCompleted -= AssociatedObjectLoadCompleted;
      AssociatedObject.Navigating -= AssociatedObjectNavigating;
    }

    /// <summary>
    /// Handles a path that was set before the browser loaded, which OnDocumentPathChanged skips; a
    /// null or empty path leaves the browser blank.
    /// </summary>
    private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
    {
      if (!string.IsNullOrEmpty(DocumentPath))
      {
        AssociatedObject.Navigate(new Uri("pack://siteoforigin:,,," + DocumentPath));
      }
    }

    public string DocumentPath
    {
      get => (string)GetValue(DocumentPathProperty);
      set => SetValue(DocumentPathProperty, value);
    }

    private static void OnDocumentPathChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      ((OnboardingBrowserViewBehavior) sender).OnDocumentPathChanged();
    }

    private void OnDocumentPathChanged()
    {
      // Before the browser has loaded, AssociatedObjectLoaded does the first navigation instead.
      if (AssociatedObject != null && AssociatedObject.IsLoaded)
      {
        AssociatedObject.Navigate(new Uri("pack://siteoforigin:,,," + DocumentPath));
      }
    }

    public ICommand GotItCommand
    {
      get => (ICommand)GetValue(GotItCommandProperty);
      set => SetValue(GotItCommandProperty, value);
    }

    public ICommand LearnMoreCommand
    {
      get => (ICommand)GetValue(LearnMoreCommandProperty);
      set => SetValue(LearnMoreCommandProperty, value);
    }

    public ICommand BuyNowCommand
    {
      get => (ICommand)GetValue(BuyNowCommandProperty);
      set => SetValue(BuyNowCommandProperty, value);
    }

    private void AssociatedObjectLoadCompleted(object sender, System.Windows.Navigation.NavigationEventArgs e) { }

    private void AssociatedObjectNavigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
    {
      // Only the text after the last backslash is compared, so the folder part of a link does not
      // matter; a target with no backslash is compared whole.
      string url = e.Uri.OriginalString.Split('\\').Last<string>();
      if (url == OnboardingBrowserViewBehavior.GotItUrl)
      {
        // Cancelling keeps the tutorial page on screen; the command runs with a null parameter and
        // is skipped when none is bound.
        e.Cancel = true;
        GotItCommand?.Execute(null);
      }

      else if (url == OnboardingBrowserViewBehavior.LearnMoreUrl)
      {
        e.Cancel = true;
        LearnMoreCommand?.Execute(null);
      }

      else if (url == OnboardingBrowserViewBehavior.BuyNowUrl)
      {
        e.Cancel = true;
        BuyNowCommand?.Execute(null);
      }
    }
  }
}
