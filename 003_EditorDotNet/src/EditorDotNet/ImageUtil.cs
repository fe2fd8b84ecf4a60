using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Windows.Media.Imaging;

namespace EditorDotNet
{
    public static class ImageUtil
    {
        /// <summary>
        /// Returns without calling the handler when the url is empty or not a well-formed absolute
        /// URI, the size is empty, or the handler is null. Only WebException is caught, so other
        /// failures reach the caller. The handler receives the icon handle as an int.
        /// </summary>
        public static void GetHiconFromUriAsync(string url, Size destinationSize, Action<int> handler)
        {
            if (string.IsNullOrEmpty(url) || !Uri.IsWellFormedUriString(url, UriKind.Absolute) ||
                destinationSize.IsEmpty || handler == null)
            {
                return;
            }
            var uri = new Uri(url);
            // The last path segment names both the temp file and the encoder, e.g. segments "/",
            // "a/", "pic.png" give "pic.png" and ".png".
            var fileName = uri.Segments[uri.Segments.Length - 1];
            var fileExtension = new FileInfo(fileName).Extension;
            // A temp file with the same name is overwritten by the download.
            var localPath = Path.Combine(Path.GetTempPath(), fileName);

            try
            {
                var client = new WebClient();
                client.DownloadFile(url, localPath);
                if (File.Exists(localPath))
                {
                    var encoder = GetEncoder(fileExtension);
                    var bitmapImage = new BitmapImage(new Uri(localPath));
                    var bitmap = BitmapImage2Bitmap(bitmapImage, destinationSize, encoder);
                    handler(bitmap.GetHicon().ToInt32());
                }
            }
            catch (WebException)
            {
                //ignore
            }
        }

        private static BitmapEncoder GetEncoder(string extension)
        {
            // The match is case-sensitive, so ".PNG" falls through to the BMP encoder.
            if (extension == ".jpg" || extension == ".jpeg")
            {
                return new JpegBitmapEncoder();
            }
            if (extension == ".png")
            {
                return new PngBitmapEncoder();
            }
            if (extension == ".tif" || extension == ".tiff")
            {
                return new TiffBitmapEncoder();
            }
            if (extension == ".gif")
            {
                return new GifBitmapEncoder();
            }

            // No extension or an unknown one gives BMP.
            return new BmpBitmapEncoder();
        }

        private static Bitmap BitmapImage2Bitmap(BitmapSource bitmapImage, Size destinationSize,
            BitmapEncoder encoder)
        {
            if (encoder == null)
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
                encoder.Save(stream);
                // Rewind so the Bitmap reads the encoded data from its start.
                stream.Position = 0;
                var sourceBitmap = new Bitmap(stream);
                var destinationBitmap = new Bitmap(destinationSize.Width, destinationSize.Height);
                StretchAndClip(sourceBitmap, destinationBitmap);
                // Bitmap returned from BitmapImage can cause invalid parameter in the P/Invoke for Getting the HICON
                // Copy (deep) from the bitmap to get one that is more standard.
                return new Bitmap(destinationBitmap);
            }
        }

        /// <summary>
        /// This will clip the source into the destination's dimensions and stretch it to fill. So if source and destination
        /// have a different aspect ratio, the result will be clipped.
        /// </summary>
        /// <param name="source">Image that will be drawn to the destination.</param>
        /// <param name="destination">Image that will be drawn over.</param>
        private static void StretchAndClip(Image source, Image destination)
        {
            using (Graphics g = Graphics.FromImage(destination))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.Clear(Color.Transparent);

                // clip the output to be an ellipse (a circle won't be guaranteed to be drawn over the entire instance if the image isn't square)
                var graphicsPath = new GraphicsPath();
                graphicsPath.AddEllipse(new Rectangle(0, 0, destination.Width, destination.Height));
                g.SetClip(graphicsPath);

                // Since we can't change the aspect ratio of the source image, we need to resize it while possibly over overflowing the destination, but not underflowing.
                var size = Resize(new Size(source.Width, source.Height), new Size(destination.Width, destination.Height));

                // Drawn from the origin, so any overflow is cut from the right or bottom edge, not
                // centered.
                g.DrawImage(source, 0, 0, size.Width, size.Height);
            }
        }

        /// <summary>
        /// This "resize" will ensure that an image with a sourceImageSize will respect the aspect ratio while completely overflowing the target size if needed.
        /// </summary>
        /// <param name="source">Image that will need resizing</param>
        /// <param name="target">Destination that will be filled and potentially overflowed.</param>
        private static Size Resize(Size source, Size target)
        {
            // Taking the larger ratio makes the image cover the target. For a 200x100 source and a
            // 50x50 target the ratios are 0.25 and 0.5, so the result is 100x50, which overflows
            // the width.
            double ratioX = (double)target.Width / source.Width;
            double ratioY = (double)target.Height / source.Height;
            double ratio = Math.Max(ratioX, ratioY);

            // Convert.ToInt32 rounds to the nearest integer, with .5 going to the even neighbor.
            return new Size(Convert.ToInt32(source.Width * ratio), Convert.ToInt32(source.Height * ratio));
        }
    }
}
