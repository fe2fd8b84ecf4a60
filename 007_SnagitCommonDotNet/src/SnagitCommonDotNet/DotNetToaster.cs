using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet
{
    public class DotNetToaster : IToaster, IToasterInterop
    {
        /// <summary>
        /// One popup is created lazily and reused for every toast, and each call replaces its
        /// DataContext.
        /// </summary>
        private readonly Lazy<ToasterPopup> _popup = new Lazy<ToasterPopup>(() => new ToasterPopup());

        public DotNetToaster()
        {
        }

        /// <summary>
        /// Shows the toaster popup.
        /// </summary>
        /// <param name="title">The title to display on the popup.</param>
        /// <param name="body">The body to display on the popup.</param>
        /// <param name="icon">The icon to display on the popup.</param>
        /// <param name="clipboardStr">The string to add to the clipboard on clicking the Get Link button.</param>
        /// <param name="viewOutputAction">An action to perform when the user hits the View Output button; if null, the View Output button will not be visible.</param>
        public void ShowToaster(string title, string body, BitmapSource icon, string clipboardStr, Action viewOutputAction)
        {
            // Exceptions from the action are swallowed so the click still completes and the
            // toaster can close.
            var viewOutputCommand = new RelayCommand(() =>
            {
                try
                {
                    viewOutputAction();
                }
                catch
                {
                    //message box was likely spawned on another thread so quiet the exception and continue to close the toaster window
                }
            });

            // View Output shows only when an action is given, and Get Link only when clipboardStr
            // is non-empty.
            var toasterVm = new ToasterViewModel
            {
                Title = title,
                Body = body,
                Icon = icon,
                CanViewOutput = viewOutputAction != null,
                CanGetLink = !string.IsNullOrEmpty(clipboardStr),
                ViewOutputCommand = viewOutputAction == null ? null : viewOutputCommand,
                GetLinkCommand = new RelayCommand(() => Clipboard.SetDataObject(clipboardStr, true, 2, 200))
            };

            var popup = _popup.Value;
            popup.DataContext = toasterVm;
            popup.IsOpen = true;
        }

        /// <summary>
        /// This overload always passes an action, so View Output is always shown and starts
        /// clipboardStr, the same string Get Link copies.
        /// </summary>
        public void ShowToaster(string title, string body, IntPtr iconHandle, string clipboardStr)
        {
            Action viewOutput = () => Process.Start(clipboardStr);

            ShowToaster(title, body, Imaging.CreateBitmapSourceFromHIcon(iconHandle, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()), clipboardStr, viewOutput);
        }        
    }
}
