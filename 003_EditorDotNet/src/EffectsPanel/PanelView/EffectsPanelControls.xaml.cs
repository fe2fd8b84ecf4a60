/*
 * Hosts the effects panel controls and keeps the popups opened from them in step with the editor
 * window. Popups register and unregister themselves, and editor state events are forwarded to each
 * registered popup.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EditorDotNet.Utils;
using TechSmith.Win32;
using WPFCommonControls.CustomShapes;

namespace EffectsPanel
{
    /// <summary>
    /// Interaction logic for EffectsPanelControls.xaml
    /// </summary>
    public partial class EffectsPanelControls : UserControl, INonTopmostPopupOwner
    {
        /// <summary>
        /// Holds the popups currently registered. Each editor window event below is applied to
        /// every entry.
        /// </summary>
        readonly List<NonTopmostPopupInMfcWindow> _childPopups = new List<NonTopmostPopupInMfcWindow>();

        public EffectsPanelControls()
        {
            InitializeComponent();
            RegisterForAppEvents();
        }

        /// <summary>
        /// Clicking a popup's background rectangle moves keyboard focus onto it.
        /// </summary>
        void OnPopupBackgroundRectangleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((PointingSquaredRectangle) sender).Focus();
        }

        public void RegisterPopup(NonTopmostPopupInMfcWindow popup)
        {
            _childPopups.Add(popup);
        }

        public void UnregisterPopup(NonTopmostPopupInMfcWindow popup)
        {
            _childPopups.Remove(popup);
        }

        public void RegisterForAppEvents()
        {
            EditorStateManager.Instance().WindowActivated += (s, a) =>
            {
                _childPopups.ForEach(popup => popup.OnParentWindowActivated(a.Activated));
            };
            EditorStateManager.Instance().WindowHidden += (s, a) =>
            {
                // Hiding the editor window closes every registered popup.
                _childPopups.ForEach(popup => popup.IsOpen = false);
            };
            EditorStateManager.Instance().WindowPositionChanged += (s, a) =>
            {
                // Moving the editor window repositions each popup so it stays with its owner.
                _childPopups.ForEach(popup => popup.UpdatePosition());
            };
        }
    }
}
