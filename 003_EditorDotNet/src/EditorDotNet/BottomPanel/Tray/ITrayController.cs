/*
 * Declares the tray's controller operations, mostly keyed by file path. They cover visibility,
 * selection changes, closing, deleting and copying items, making a video from images, adding a
 * file at an index, reading per-file size, date and duration, and forcing thumbnail refreshes.
 */
using CodeGeneration;
using System.Collections.Generic;

namespace EditorDotNet.BottomPanel.Tray
{
  [GenerateInterop(GenerateWrappers.Controller)]
  public interface ITrayController
  {
    void OnTrayVisibleChanged(bool isVisible);
    bool GetIsTrayVisibleFromConfig();
    void OnTrayItemSelected(string filePath);
    void OnNumberOfSelectedItemsChanged();
    void CloseItem(string filePath);
    void CloseItems(List<TrayItemInterop> itemsToClose);
    void DeleteSelectedItems();
    void CopyItem(string filePath, TrayItemType itemType);
    void CreateVideoFromImages();
    bool CreateVideoFromImagesEnabled();
    bool AddItem(string filePath, bool autoSaved, int index);
    string GetFormattedFileSize(string filePath);
    string GetFormattedCreationDate(string filePath);
    int GetDurationInSeconds(string filePath);
    void PauseVideoSession();
    void ForceThumbnailUpdate(List<string> itemFilePaths);
  }
}
