/*
 * Renders one line of title text in OnRender, centred across the parent's full width. The text is
 * pushed right so it never starts left of LeftLimitElement, and it is trimmed with an ellipsis so
 * it never runs past RightLimitElement. Changes to the text or brush, resizes of the panel itself
 * and resizes of either limit element all call InvalidateVisual to trigger a new render. Nothing
 * is drawn until both limit elements, a FrameworkElement parent and a text brush are present.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SnagitCommonDotNet.Utilities;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.TopPanel.Controls {
	public class TitlebarPanel : StackPanel {
		public static readonly DependencyProperty LeftLimitElementProperty =
			DependencyProperty.Register("LeftLimitElement", typeof (FrameworkElement), typeof (TitlebarPanel),
			new PropertyMetadata(null, LimitElementChanged));

		/// <summary>
		/// Unlike the left property, this one uses the callback-only metadata overload, whose
		/// default is also null; both properties share LimitElementChanged.
		/// </summary>
		public static readonly DependencyProperty RightLimitElementProperty =
			DependencyProperty.Register("RightLimitElement", typeof (FrameworkElement), typeof (TitlebarPanel),
			new PropertyMetadata(LimitElementChanged));

		public FrameworkElement LeftLimitElement {
			get { return (FrameworkElement) GetValue(LeftLimitElementProperty); }
			set { SetValue(LeftLimitElementProperty, value); }
		}

		public FrameworkElement RightLimitElement {
			get { return (FrameworkElement) GetValue(RightLimitElementProperty); }
			set { SetValue(RightLimitElementProperty, value); }
		}

		public static readonly DependencyProperty TitlebarTextBrushProperty = DependencyProperty.Register(
			"TitlebarTextBrush", typeof(Brush), typeof(TitlebarPanel), new PropertyMetadata(null, TitlebarTextBrushChanged));

		public Brush TitlebarTextBrush {
			get { return (Brush)GetValue(TitlebarTextBrushProperty); }
			set { SetValue(TitlebarTextBrushProperty, value); }
		}

		private static void TitlebarTextBrushChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
			var titlebarPanel = dependencyObject as TitlebarPanel;
			titlebarPanel?.InvalidateVisual();
		}

		public static readonly DependencyProperty TitlebarTextProperty = DependencyProperty.Register(
			"TitlebarText", typeof (String), typeof (TitlebarPanel), new PropertyMetadata(String.Empty, OnTitlebarTextChanged));

		public string TitlebarText {
			get { return (string) GetValue(TitlebarTextProperty); }
			set { SetValue(TitlebarTextProperty, value); }
		}

		private static void OnTitlebarTextChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
			var titlebarPanel = dependencyObject as TitlebarPanel;
			titlebarPanel?.InvalidateVisual();
		}

		public TitlebarPanel() {
			// Centering
			SizeChanged += TitlebarPanel_SizeChanged;
			// The typeface is built once here and reused on every render, always at size 14.
			typeface = new Typeface(FontUtils.MainAppFontFamily, FontStyles.Normal, FontWeights.Regular, FontStretches.Normal);
		}

		protected override void OnRender(DrawingContext drawingContext) {
			var parent = Parent != null ? Parent as FrameworkElement : null;
			if(LeftLimitElement == null || RightLimitElement == null || parent == null || typeface == null || TitlebarTextBrush == null) {
				return;
			}

			var titleText = new FormattedText(
				TitlebarText,
				CultureInfo.CurrentCulture,
				FlowDirection.LeftToRight,
				typeface,
				14,
				TitlebarTextBrush,
				VisualTreeHelper.GetDpi(this).PixelsPerDip);

			titleText.MaxLineCount = 1;
			titleText.Trimming = TextTrimming.CharacterEllipsis;

			// Find limits
			var leftSide = LeftLimitElement.GetBounds(parent).Right;

			var rightSide = RightLimitElement.GetBounds(parent).Left;

			// Center text in parent, unless the space between the rightmost button and the leftmost control is too small
			double centerPoint = (parent.ActualWidth - titleText.WidthIncludingTrailingWhitespace) / 2.0;
			// Example: a parent 800 wide and text 200 wide give a centre point of 300. If the left
			// limit ends at 350, the text starts at 350 instead, and a right limit at 500 leaves
			// 150 for the text, so it gets an ellipsis.
			if(centerPoint < leftSide) {
				centerPoint = leftSide;
			}
			// Clamped at zero because MaxTextWidth does not accept a negative width, which would
			// otherwise occur when the text start lies right of the right limit.
			double maxWidth = Math.Max(0, rightSide - centerPoint);
			titleText.MaxTextWidth = maxWidth;

			// Draw text at calculated point
			var renderOffsetX = this.GetBounds(parent).Left;

			// The x values above are compared with parent.ActualWidth, so they are in the parent's
			// space; subtracting the panel's own left edge moves them into local space. The y
			// value centres the text's height within the panel.
			drawingContext.DrawText(titleText, new Point(centerPoint - renderOffsetX, (ActualHeight - titleText.Height) / 2.0));
		}

		private void TitlebarPanel_SizeChanged(object sender, SizeChangedEventArgs e) {
			if(e.HeightChanged || e.WidthChanged) {
				InvalidateVisual();
			}
		}

		private Typeface typeface;

		/// <summary>
		/// Only the new element gets a SizeChanged subscription, so moving or resizing a limit
		/// reruns the centring.
		/// </summary>
		private static void LimitElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
			var panel = d as TitlebarPanel;
			if(e.NewValue != null) {
				var element = e.NewValue as FrameworkElement;
				if(element != null && panel != null) {
					element.SizeChanged += panel.TitlebarPanel_SizeChanged;
				}
			}
		}
	}
}
