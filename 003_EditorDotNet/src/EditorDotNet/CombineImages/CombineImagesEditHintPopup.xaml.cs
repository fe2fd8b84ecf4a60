using System;
using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet.Utilities.Cultures;

namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// Create an XAML-based UserControl for the edit hint and the ability
    /// for it to know when the user has clicked on the "Got it" button.
    /// </summary>
    public partial class CombineImagesEditHintPopup : UserControl
    {
        public event EventHandler GotItButtonClickEvent;

        public CombineImagesEditHintPopup()
        {
            InitializeComponent();
        }

        void OnGotItButtonClick(object sender, RoutedEventArgs e)
        {
            // Forwards the click to GotItButtonClickEvent, which CombineImagesEditHint uses to
            // record the hint as seen and close it.
            GotItButtonClickEvent(this, e);
        }
    }
}
