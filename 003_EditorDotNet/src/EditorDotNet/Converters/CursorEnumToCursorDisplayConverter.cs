/*
 * Maps a CursorType to a small preview bitmap for WPF bindings, through one shared instance.
 * Convert checks a static cache first. On a miss, LoadThumbnail finds the cursor's file in a
 * Cursor folder beside the application and asks the tool gallery controller, resolved from the
 * dependency container, for a GDI bitmap handle. It then wraps that handle as a frozen
 * BitmapSource and deletes the handle. Successful images are cached per cursor type, while
 * failures return null and are tried again on the next call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using TechSmith.DependencyInjection;
using TechSmith.Win32;

namespace EditorDotNet.Converters
{
    internal sealed class CursorEnumToCursorDisplayConverter : IValueConverter
    {
        public static CursorEnumToCursorDisplayConverter Instance { get; } = new CursorEnumToCursorDisplayConverter();
        private CursorEnumToCursorDisplayConverter()
        {
        }

        /// <summary>
        /// Only the types listed in the file-name map can yield a thumbnail; Convert returns null
        /// for any other type.
        /// </summary>
        public static IEnumerable<CursorType> SupportedCursorTypes => CursorTypeToFileName.Keys;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CursorType cursor;

            if (value is CursorType)
            {
                cursor = (CursorType)value;
            }
            else
            {
                return null;
            }

            BitmapSource thumbnail;

            if (_cache.TryGetValue(cursor, out thumbnail))
            {
                return thumbnail;
            }
            else
            {
                BitmapSource image = LoadThumbnail(cursor);

                if (image != null)
                {
                    _cache[cursor] = image;
                }

                return image;
            }
        }

        private static BitmapSource LoadThumbnail(CursorType cursor)
        {
            string fileName;

            if (!CursorTypeToFileName.TryGetValue(cursor, out fileName))
            {
                return null;
            }

            // For example, Arrow resolves to the base directory's Cursor\arrow.pdf.
            string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cursor"), fileName);

            if (!File.Exists(file))
            {
                return null;
            }

            // The container itself may be unset; the null-conditional then gives null, and no
            // thumbnail is made.
            IToolGalleryController toolGalleryController = Dependency.DependencyContainer?.Resolve<IToolGalleryController>();

            if (toolGalleryController == null)
            {
                return null;
            }

            // A zero handle means the controller produced no bitmap, and it is treated like a
            // missing file.
            IntPtr handle = toolGalleryController.GetCursorThumbnail(file, ThumbnailSize);

            if (handle == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                BitmapSource image = Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero,
                    Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

                // Freezing makes the bitmap immutable, so the cached instance can be shared by
                // every binding and across threads.
                image.Freeze();

                return image;
            }
            finally
            {
                // The GDI handle is owned here and deleted even if creating the BitmapSource
                // throws.
                GDI32.DeleteObject(handle);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private static readonly Dictionary<CursorType, BitmapSource> _cache =
            new Dictionary<CursorType, BitmapSource>();

        /// <summary>
        /// Requests a height of 20 with the width left at 0; GetCursorThumbnail decides how a zero
        /// width is handled.
        /// </summary>
        private static readonly Size ThumbnailSize = new Size(0, 20);

        private static readonly IReadOnlyDictionary<CursorType, string> CursorTypeToFileName =
            new Dictionary<CursorType, string>
            {
                { CursorType.ArrowAndSmallHourglass, "appstarting.pdf" },
                { CursorType.Arrow, "arrow.pdf" },
                { CursorType.Crosshair, "cross.pdf" },
                { CursorType.PointingHand, "hand.pdf" },
                { CursorType.ArrowAndQuestionMark, "aero_helpsel.pdf" },
                { CursorType.IBeam, "ibeam.pdf" },
                { CursorType.No, "no.pdf" },
                { CursorType.HandPointingPerson, "person.pdf" },
                { CursorType.HandPointingLocation, "pin.pdf" },
                { CursorType.FourPointedNESWArrow, "sizeall.pdf" },
                { CursorType.TwoPointedNEAndSWArrow, "sizenesw.pdf" },
                { CursorType.TwoPointedNAndSArrow, "sizens.pdf" },
                { CursorType.TwoPointedNWAndSEArrow, "sizenwse.pdf" },
                { CursorType.TwoPointedWandEArrow, "sizewe.pdf" },
                { CursorType.UpArrow, "aero_up.pdf" },
                { CursorType.Hourglass, "wait.pdf" },
            };
    }
}
