/*
 * Shows the combine-videos dialog for one or several video paths. It also combines MP4 files
 * asynchronously into a status and exposes an event carrying the combine result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EditorDotNet.CombineVideos
{
  public interface ICombineVideos
  {
    #region Methods
    Task ShowCombineVideosDialog(string videoFilePath);

    Task ShowCombineVideosDialog(List<string> videoFilePaths);

    Task<CombineVideosStatus> CombineMp4s(List<string> videoFilePaths);
    #endregion Methods

    #region Events
    event System.EventHandler<CombineVideosResultEventArgs> CombineVideosCompleted;
    #endregion Events
  }
}
