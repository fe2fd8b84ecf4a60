using System;
using System.Windows.Media;

namespace EditorDotNet.Utils
{
    /// <summary>Picks a colour (the editor's background colour) with the system colour dialog over the host's window.</summary>
    public sealed class ColorDialog
    {
        /// <summary>True (and <paramref name="selected"/>) when the user picked a colour; <paramref name="allowAlpha"/> keeps the initial alpha.</summary>
        public bool ShowColorDialog(string title, string label, IntPtr owner, Color initial, bool allowAlpha, out Color selected)
        {
            selected = initial;
            using (var dialog = new System.Windows.Forms.ColorDialog { FullOpen = true, Color = System.Drawing.Color.FromArgb(initial.A, initial.R, initial.G, initial.B) })
            {
                if (dialog.ShowDialog(new System.Windows.Forms.NativeWindow().AssignedTo(owner)) != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }

                selected = Color.FromArgb(allowAlpha ? initial.A : (byte)255, dialog.Color.R, dialog.Color.G, dialog.Color.B);
                return true;
            }
        }
    }
}
