using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.TopPanel.Controls
{
	public partial class LibraryCaptureContainerControl : UserControl
	{
		public LibraryCaptureContainerControl()
		{
			InitializeComponent();

			// I don't think I can use triggers because our version of .NET doesn't have animations
			// for controls without renderTransforms, and we don't have any handy ways to target the
			// scrollbar itself, so this is what we have to do.
			LayoutUpdated += (sender, args) =>
			{
				if(MainContent.ActualWidth > ControlRoot.ActualWidth)
				{
					MainContentControl.Visibility = Visibility.Collapsed;
					AltContentControl.Visibility = Visibility.Visible;
				}
				else
				{
					MainContentControl.Visibility = Visibility.Visible;
					AltContentControl.Visibility = Visibility.Collapsed;
				}
			};
		}

		public FrameworkElement MainContent
		{
			get { return (FrameworkElement)GetValue(MainContentProperty); }
			set { SetValue(MainContentProperty, value); }
		}

		// Using a DependencyProperty as the backing store for MainContent.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty MainContentProperty =
			DependencyProperty.Register("MainContent", typeof(FrameworkElement), typeof(LibraryCaptureContainerControl), new PropertyMetadata(null));

		public FrameworkElement AltContent
		{
			get { return (FrameworkElement)GetValue(AltContentProperty); }
			set { SetValue(AltContentProperty, value); }
		}

		// Using a DependencyProperty as the backing store for AltContent.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty AltContentProperty =
			DependencyProperty.Register("AltContent", typeof(FrameworkElement), typeof(LibraryCaptureContainerControl), new PropertyMetadata(null));
	}
}
