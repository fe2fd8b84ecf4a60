/*
 * Keeps a grid row's height, minimum and maximum in step with the current gallery tool mode, and
 * stores the user's chosen height in the registry. GalleryHeightInformer supplies the minimum and
 * maximum again whenever the mode, ContainerHeight or SuiAdditionalHeight changes. A listener on
 * the row's Height, added in OnAttached and removed in OnDetaching, writes the height back only
 * while the mode is in the shared scope. Moving into that scope from outside it reloads the saved
 * height.
 */
using System;
using EditorDotNet.ToolGallery;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet.Registry;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ToolsManager;

namespace EditorDotNet.Behaviors
{
	internal sealed class GalleryRowDefinitionBehavior : Behavior<RowDefinition>
	{
		protected override void OnAttached()
		{
			// Old and new modes are the same here, so only the min and max are applied; the
			// saved-height branch needs the scopes to differ, so the next line sets the initial
			// height instead.
			UpdateRowDefinitionHeight(CurrentGalleryToolMode, CurrentGalleryToolMode);
			AssociatedObject.Height = new GridLength((int)RegistryConfig.GetValue(IntItem.RegIntGalleryHeight));
			_heightPropDescriptor = DependencyPropertyDescriptor.FromProperty(RowDefinition.HeightProperty, typeof(RowDefinition));
			// The listener is added only after the initial height is set, so loading the saved
			// value does not write it straight back.
			_heightPropDescriptor.AddValueChanged(AssociatedObject, OnRowHeightChanged);
			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			_heightPropDescriptor.RemoveValueChanged(AssociatedObject, OnRowHeightChanged);
			base.OnDetaching();
		}

		public double ContainerHeight
		{
			get => (double) GetValue(ContainerHeightProperty);
			set => SetValue(ContainerHeightProperty, value);
		}

		private static void OnContainerHeightChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((GalleryRowDefinitionBehavior) sender).OnContainerHeightChanged();
		}

		public double SuiAdditionalHeight
		{
			get => (double) GetValue(SuiAdditionalHeightProperty);
			set => SetValue(SuiAdditionalHeightProperty, value);
		}

		public ToolMode CurrentGalleryToolMode
		{
			get => (ToolMode) GetValue(CurrentGalleryToolModeProperty);
			set => SetValue(CurrentGalleryToolModeProperty, value);
		}

		private static void OnCurrentGalleryToolModeChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((GalleryRowDefinitionBehavior) sender).UpdateRowDefinitionHeight((ToolMode) e.OldValue, (ToolMode) e.NewValue);
		}

		private void OnRowHeightChanged(object sender, EventArgs e)
		{
			if (IsSharedPersistentSizeScope(CurrentGalleryToolMode))
			{
				RegistryConfig.SetValue(IntItem.RegIntGalleryHeight, (int)AssociatedObject.Height.Value);
			}
		}

		private void OnContainerHeightChanged()
		{
			if (AssociatedObject != null)
			{
				AssociatedObject.MaxHeight = GalleryHeightInformer.MaxGalleryHeight(CurrentGalleryToolMode, ContainerHeight, SuiAdditionalHeight);
			}
		}

		/// <summary>
		/// For example, switching from Move to any mode outside the seven excluded ones restores
		/// the saved height. Switching between two shared modes keeps the current height, because
		/// the old mode was already shared.
		/// </summary>
		private void UpdateRowDefinitionHeight(ToolMode oldToolMode, ToolMode newToolMode)
		{
			if (AssociatedObject == null) return;

			AssociatedObject.MinHeight = GalleryHeightInformer.MinGalleryHeight(CurrentGalleryToolMode);
			AssociatedObject.MaxHeight = GalleryHeightInformer.MaxGalleryHeight(CurrentGalleryToolMode, ContainerHeight, SuiAdditionalHeight);

			//only apply saved height for shared persistent size scopes
			if (IsSharedPersistentSizeScope(newToolMode) && !IsSharedPersistentSizeScope(oldToolMode))
			{
				AssociatedObject.Height = new GridLength(RegistryConfig.GetValue(IntItem.RegIntGalleryHeight));
			}
		}

		/// <summary>
		/// None, Move, Blur, Eraser, VectorSelection, CutOut and MagicWand are outside the shared
		/// scope; every other mode is inside it.
		/// </summary>
		private bool IsSharedPersistentSizeScope(ToolMode mode)
		{
			return mode switch
			{
				ToolMode.None or ToolMode.Move or ToolMode.Blur or ToolMode.Eraser or ToolMode.VectorSelection or ToolMode.CutOut or ToolMode.MagicWand => false,
				_ => true
			};
		}

		public static readonly DependencyProperty ContainerHeightProperty =
			DependencyProperty.Register(nameof(ContainerHeight), typeof(double), typeof(GalleryRowDefinitionBehavior),
				new PropertyMetadata(double.PositiveInfinity, OnContainerHeightChanged));

		public static readonly DependencyProperty SuiAdditionalHeightProperty =
			DependencyProperty.Register(nameof(SuiAdditionalHeight), typeof(double), typeof(GalleryRowDefinitionBehavior),
				new PropertyMetadata(0.0, OnContainerHeightChanged));

		public static readonly DependencyProperty CurrentGalleryToolModeProperty =
			DependencyProperty.Register(nameof(CurrentGalleryToolMode), typeof(ToolMode), typeof(GalleryRowDefinitionBehavior),
				new PropertyMetadata(ToolMode.None, OnCurrentGalleryToolModeChanged));

		private DependencyPropertyDescriptor _heightPropDescriptor;
	}
}
