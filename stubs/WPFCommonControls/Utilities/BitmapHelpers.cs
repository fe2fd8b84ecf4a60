// Stand-in for the maker's WPFCommonControls.Utilities bitmap helpers (library not available):
// a GDI bitmap handle to a System.Drawing.Bitmap, and a resize that can keep the aspect ratio.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WPFCommonControls.Utilities
{
    public static class BitmapHelpers
    {
        /// <summary>A copy of the GDI bitmap behind the handle (the caller still owns the handle); null for a zero handle.</summary>
        public static Bitmap ConvertHBitmamToBitmap(this IntPtr hBitmap) =>
            hBitmap == IntPtr.Zero ? null : Image.FromHbitmap(hBitmap);

        /// <summary>A new bitmap of at most width x height; with keepAspectRatio the image is scaled to fit inside.</summary>
        public static Bitmap ResizeBitmap(this Bitmap bitmap, double width, double height, bool keepAspectRatio)
        {
            if (bitmap == null)
                return null;

            var newWidth = width;
            var newHeight = height;
            if (keepAspectRatio && bitmap.Width > 0 && bitmap.Height > 0)
            {
                var scale = Math.Min(width / bitmap.Width, height / bitmap.Height);
                newWidth = bitmap.Width * scale;
                newHeight = bitmap.Height * scale;
            }

            var result = new Bitmap(Math.Max(1, (int)Math.Round(newWidth)), Math.Max(1, (int)Math.Round(newHeight)));
            using (var graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(bitmap, 0, 0, result.Width, result.Height);
            }

            return result;
        }
    }
}
