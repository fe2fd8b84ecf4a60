/*
 * Records one share of a document to a destination, with a thumbnail and the local time, as a data
 * contract with a fixed namespace. It also supplies a formatted time string and a WPF image for
 * binding.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SnagitCommonDotNetRes;
using TechSmith.Win32;
using WPFCommonControls.Utilities;

namespace SnagitCommonDotNet.ShareHistory
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/SnagitCommonDotNet")]
    public class ShareEvent
    {
        private BitmapSource _thumbnailSource;

        public ShareEvent()
        {
        }

        public ShareEvent(string docTitle, string destName, string destLink, Bitmap thumbnail)
        {
            DocumentTitle = docTitle;
            DestinationName = destName;
            Link = destLink;
            // The thumbnail is scaled to 80 by 60 before it is kept and serialized.
            Thumbnail = thumbnail.ResizeBitmap(80.0, 60.0, true);
            EventTime = DateTime.Now;
        }

        [DataMember]
        public string DocumentTitle { get; set; }

        [DataMember]
        public string DestinationName { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public DateTime EventTime { get; set; }

        [DataMember]
        public Bitmap Thumbnail { get; set; }

        public string TimeString
        {
            get
            {
                // An event on 5 March at 14:07 gives "March 05" and "02:07pm" under an English
                // culture, and the resource string places both.
                return string.Format(Resources.ShareHistoryTimeText, EventTime.ToString("MMMM dd"), EventTime.ToString("hh:mmtt").ToLower());
            }
        }

        public BitmapSource ThumbnailSource
        {
            get
            {
                // The image is built on first read and then cached, so later changes to Thumbnail
                // are not reflected. The GDI handle is deleted right after it is copied into the
                // BitmapSource.
                if (_thumbnailSource == null)
                {
                    var hBitmap = Thumbnail.GetHbitmap();
                    _thumbnailSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    GDI32.DeleteObject(hBitmap);
                }
                return _thumbnailSource;
            }
            set
            {
                _thumbnailSource = value;
            }
        }
    }
}
