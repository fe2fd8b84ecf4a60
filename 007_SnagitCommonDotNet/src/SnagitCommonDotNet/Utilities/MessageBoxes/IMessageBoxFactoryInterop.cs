namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>The product's known message boxes as the host (and the editor's menu) ask them.</summary>
    public interface IMessageBoxFactoryInterop
    {
        ShowMessageResult ShowMessageBox(MessageBoxType type, bool showDontShowAgain);
    }
}
