/*
 * Tells whether a directory lies under the stock or store stamp directory from the gallery
 * controller, by prefix match against that directory after TrimBackslash; a null path gives false.
 */
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.Stamps
{
    public class StoreStampDirectoryTranslator : IStoreStampDirectoryTranslator
    {
        private readonly IToolGalleryController _galleryController;

        public StoreStampDirectoryTranslator(IToolGalleryController galleryController)
        {
            _galleryController = galleryController;
        }

        public bool IsInStockStampDirectory(string directory)
        {
            // StartsWith(string) here uses the default comparison, which is culture-sensitive and
            // case-sensitive.
            return directory?.StartsWith(
                _galleryController.GetStockStampDir().TrimBackslash()) == true;
        }

        public bool IsInStoreStampDirectory(string directory)
        {
            return directory?.StartsWith(
                _galleryController.GetStoreStampDir().TrimBackslash()) == true;
        }
    }
}
