/*
 * Declares the operations the tray exposes. They add, move, select, remove, pin and close items,
 * query counts and indexes, and update per-item data such as path, auto-save state, dimensions,
 * sub-item count and thumbnail. Items are identified by file path throughout, and only a few calls
 * take an index instead.
 */
using CodeGeneration;
using System.Collections.Generic;
using System.Windows;
namespace EditorDotNet.BottomPanel.Tray
{
  [GenerateInterop(GenerateWrappers.Interface)]
  public interface ITrayInterop
  {
    void Initialize();

    int AddNewItemToTray(string filePath, bool autoSaved, TrayItemType itemType, int targetIndex, bool isPinned);
    int AddOldItemToTray(string filePath, bool autoSaved, TrayItemType itemType, string timeStamp, bool isPinned);
    int MoveItem(string filePath, int newIndex);
    bool SetVideoDuration(string filePath, int seconds);

    bool SelectItemWithPath(string filePath);
    bool SelectItemByIndex(int index);
    void SelectMultipleItems(List<string> itemPaths);
    void SelectFirstItem();

    bool RemoveItem(string filePath);
    bool RemoveItemAndSelectNextActive(string filePath);
    void SetModifiedFlag(string filePath, bool modified);

    int GetNumberOfItems();
    int GetNumberOfSelectedItems();
    int GetSelectedItemIndex();
    bool IsItemInTray(string filePath);
    bool IsItemModified(string filePath);
    int GetItemIndex(string filePath);

    void DeselectAll();

    void UpdateFilePath(string oldPath, string newPath);
    void UpdateAutoSaved(string filePath, bool autoSaved);
    void UpdateDimensions(string filePath, int width, int height);
    void UpdateNbSubItems(string filePath, int nbSubItems);
    /// <summary>
    /// The bitmap handle is native-sized and comes with a success flag, so a failed thumbnail is
    /// reported through the same call as a finished one.
    /// </summary>
    void UpdateThumbnail(string filePath, nint bitmapHandle, bool success);

    void NotifyItemInteractedWith(string filePath);
    void ToggleTray();
    void HideVideosAndUnselectedImages(bool selectFirst);
    void RestoreHiddenItems();
    /// <summary>
    /// Callers that omit the index pass -1, and a non-default index names one item to leave open.
    /// </summary>
    void AutoCloseItems(bool ignoreInteractionTime, int doNotCloseIndex = -1);
    void CloseAllItems();
    void PinItem(string filePath, bool move);
    void UnpinItem(string filePath, bool move);
    bool CanPinSelected();
    bool CanUnpinSelected();

    int GetTrayPinIndex();

    List<TrayItemInterop> GetItems();
    List<TrayItemInterop> GetSelectedItems();

    TrayItemInterop GetItem(string filePath);

    /// <summary>
    /// This is a WPF Size, so width and height are doubles.
    /// </summary>
    Size GetTrayItemSize();
  }
}
