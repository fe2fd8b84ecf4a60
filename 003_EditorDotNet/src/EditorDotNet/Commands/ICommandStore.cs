/*
 * Gets and sets a boolean flag stored for each CommandItem.
 */
namespace EditorDotNet.Commands
{
    public interface ICommandStore
    {
        bool GetValue(CommandItem item);
        void SetValue(CommandItem item, bool value);
    }
}
