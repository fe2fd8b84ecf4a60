/*
 * Mutable value type describing one message-box button: its label, a numeric id, and whether it
 * acts as the cancel or default button.
 */
namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public struct MessageBoxButton
    {
        public string text;
        public uint id;
        public bool isCancel;
        public bool isDefault;

        public MessageBoxButton(string text, uint id, bool isCancel, bool isDefault)
        {
            this.text = text;
            this.id = id;
            this.isCancel = isCancel;
            this.isDefault = isDefault;
        }
    }
}
