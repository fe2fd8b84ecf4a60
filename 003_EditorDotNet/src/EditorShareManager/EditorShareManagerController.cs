/*
 * Declares the share actions, such as activating accessories, accessory menu items and places or
 * opening share dialogs, that are marked with the interop-controller attribute.
 */
using CodeGeneration;

namespace EditorShareManager
{
    [GenerateInteropController]
    public interface IEditorShareManagerController
    {
        void FinishCapturePreset();

        void ActivateAccessory(string id);

        void ActivateAccessoryMenuItem(string accessoryId, int menuItemId);

        void ActivatePlace(string id);

        void ShowAccessoryManager();

        void GetMoreAccessories();

        void ShowFileTypeDialog();

        void ShowManageMyPlacesDialog();

        void HelpShare();
    }
}
