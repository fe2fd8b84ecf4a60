/*
 * Opens the share history window and records a share event with the document name, destination
 * name, link and bitmap handle.
 */
using System;
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace SnagitCommonDotNet.ShareHistory
{
    public interface IShareHistory
    {
        void OpenShareHistoryWindow();

        void AddShareEvent(string documentName, string destinationName, string destinationLink , IntPtr documentHBitmap);
    }
}
