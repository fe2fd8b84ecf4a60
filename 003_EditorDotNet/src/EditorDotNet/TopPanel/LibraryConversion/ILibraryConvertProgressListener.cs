/*
 * Declares the callbacks a listener receives as a library conversion reports progress and when it
 * stops.
 */
namespace EditorDotNet.TopPanel.LibraryConversion
{
    public interface ILibraryConvertProgressListener
    {
        void OnProgressChanged(LibraryConvertProgressEventArgs args);

        void OnConversionStopped(bool cancelled);
    }
}
