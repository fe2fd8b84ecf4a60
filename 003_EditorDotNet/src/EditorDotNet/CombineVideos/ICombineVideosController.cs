/*
 * Per-video queries used when combining videos: the list of issued cuts, whether any cuts exist,
 * the updated duration, and formatted size and date strings.
 */
using CodeGeneration;
using System.Collections.Generic;

namespace EditorDotNet.CombineVideos
{
  [GenerateInteropController]
  public interface ICombineVideosController
  {
    List<VideoCut> GetIssuedVideoCuts(string videoFilePath);
    string GetFormattedFileSize(long fileSize);
    string GetFormattedDate(string filePath);
    double GetUpdateVideoDuration(string videoFilePath);
    bool VideoHasCuts(string videoFilePath);
  }
}
