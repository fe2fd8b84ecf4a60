using System;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>A bitmap loaded from a file (a BitmapImage behind an interface, so that its users can be given another).</summary>
    public interface IBitmapImage
    {
        Uri UriSource { get; set; }

        /// <summary>The loaded image (a BitmapSource), once EndInit has run.</summary>
        object Image { get; }

        void BeginInit();

        void EndInit();
    }

    public sealed class BitmapImageWrapper : IBitmapImage
    {
        private readonly BitmapImage _image;

        public BitmapImageWrapper(BitmapImage image)
        {
            _image = image;
        }

        public Uri UriSource
        {
            get => _image.UriSource;
            set => _image.UriSource = value;
        }

        public object Image => _image;

        public void BeginInit() => _image.BeginInit();

        public void EndInit() => _image.EndInit();
    }
}
