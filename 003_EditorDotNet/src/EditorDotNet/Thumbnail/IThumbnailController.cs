/*
 * Returns nint pointer values for document thumbnails; one method also takes maximum width, height
 * and thumbnail size.
 */
using CodeGeneration;
using System;

namespace EditorDotNet.Thumbnail
{
  [GenerateInteropController]
  public interface IThumbnailController
  {
    nint GetCachedThumbnailPointer(string documentFileName, int maxWidth, int maxHeight, int thumbSize);
    nint GetThumbnailPointer(string documentFileName);
  }
}
