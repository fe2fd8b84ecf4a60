using System.Collections.Generic;
using System.Linq;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>The answer a message box was closed with.</summary>
    public enum MessageBoxResponse
    {
        None,
        Yes,
        No,
        Ok,
        Cancel
    }

    /// <summary>What a message box returned: the answer and whether "don't show again" was ticked.</summary>
    public class ShowMessageResult
    {
        public ShowMessageResult(MessageBoxResponse response, bool dontShowAgain = false)
        {
            MessageBoxResponse = response;
            DontShowAgain = dontShowAgain;
        }

        public MessageBoxResponse MessageBoxResponse { get; }
        public bool DontShowAgain { get; }
    }

    /// <summary>A button of a message box with custom buttons (the newer name of MessageBoxButton).</summary>
    public struct ButtonInfo
    {
        public ButtonInfo(string text, uint id, bool isCancel = false, bool isDefault = false)
        {
            Text = text;
            Id = id;
            IsCancel = isCancel;
            IsDefault = isDefault;
        }

        public string Text { get; }
        public uint Id { get; }
        public bool IsCancel { get; }
        public bool IsDefault { get; }
    }

    /// <summary>
    /// The newer message box calls (by message type, contextual with arguments, custom buttons) on top of
    /// <see cref="IMessageBoxFactory"/>: each type has its text and whether it asks a yes/no question.
    /// </summary>
    public static class MessageBoxFactoryExtensions
    {
        internal static readonly Dictionary<MessageBoxType, (string Title, string Text, bool Question)> Messages =
            new Dictionary<MessageBoxType, (string, string, bool)>
            {
                { MessageBoxType.FailedOnThemeImport, ("Import Theme", "The theme could not be imported. The file may be damaged or not a Snagit theme.", false) },
                { MessageBoxType.ImportThemeFilePickerFail, ("Theme", "The theme file could not be opened.", false) },
                { MessageBoxType.NoPermissionsToDeleteStamp, ("Delete Stamps", "You do not have permission to delete one or more of these stamps.", false) },
                { MessageBoxType.ResetBackupQuickstyles, ("Reset Quick Styles", "Reset the quick styles of this theme to how they were when it was created?", true) },
                { MessageBoxType.ResetTheme, ("Reset Theme", "Reset this theme to its original quick styles?", true) },
            };

        private static readonly Dictionary<ContextualMessageBoxType, (string Title, string Format, bool Question)> ContextualMessages =
            new Dictionary<ContextualMessageBoxType, (string, string, bool)>
            {
                { ContextualMessageBoxType.CannotReadCustomStampDirectory, ("Stamps", "The stamp folder {0} cannot be read.", false) },
                { ContextualMessageBoxType.FontCopyrights, ("Export Theme", "This theme uses fonts that will be included in the exported file:\n{0}\nMake sure their licenses allow sharing them. Continue?", true) },
                { ContextualMessageBoxType.ThemeDelete, ("Delete Theme", "Delete the theme \"{0}\"?", true) },
                { ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMajorVersion, ("Templates", "The templates \"{0}\" were made with a newer version of Snagit and cannot be used. Update Snagit to use them.", false) },
                { ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMajorVersion, ("Templates", "The template \"{0}\" was made with a newer version of Snagit and cannot be used. Update Snagit to use it.", false) },
                { ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMinorVersion, ("Templates", "The templates \"{0}\" need a newer version of Snagit. Update Snagit to use them.", false) },
                { ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMinorVersion, ("Templates", "The template \"{0}\" needs a newer version of Snagit. Update Snagit to use it.", false) },
                { ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMinorVersionButSomeAreAvailable, ("Templates", "The templates \"{0}\" need a newer version of Snagit; the other templates can be used.", false) },
                { ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMinorVersionButSomeAreAvailable, ("Templates", "The template \"{0}\" needs a newer version of Snagit; the other templates can be used.", false) },
                { ContextualMessageBoxType.CombineImagesTemplateError, ("Templates", "These templates could not be read: {0}.", false) },
                { ContextualMessageBoxType.CombineImagesTemplateObjectError, ("Templates", "Some objects of the template \"{0}\" could not be added.", false) },
            };

        /// <summary>
        /// The box of <paramref name="type"/> with its text. (A call that also passes "show don't show again" is the
        /// factory's own <see cref="IMessageBoxFactory.ShowMessageBox(MessageBoxType, bool)"/>.)
        /// </summary>
        public static ShowMessageResult ShowMessageBox(this IMessageBoxFactory factory, MessageBoxType type)
        {
            if (!Messages.TryGetValue(type, out var message))
            {
                return Show(factory, type.ToString(), string.Empty, type == MessageBoxType.YesNo);
            }

            return Show(factory, message.Text, message.Title, message.Question);
        }

        public static ShowMessageResult ShowContextualMessageBox(this IMessageBoxFactory factory, ContextualMessageBoxType type, params string[] arguments)
        {
            if (type == ContextualMessageBoxType.ErrorToInternalLog)
            {
                return new ShowMessageResult(MessageBoxResponse.None);
            }

            var message = ContextualMessages.TryGetValue(type, out var m) ? m : (Title: type.ToString(), Format: "{0}", Question: false);
            var text = string.Format(message.Format, (arguments ?? new string[0]).Cast<object>().DefaultIfEmpty(string.Empty).ToArray());
            return Show(factory, text, message.Title, message.Question);
        }

        /// <summary>Shows a message with custom buttons; returns the id of the button chosen.</summary>
        public static uint ShowMessageBox(this IMessageBoxFactory factory, string message, string title, List<ButtonInfo> buttons, bool topMost)
        {
            return factory.CreateVersatileMessageBox(message, title,
                buttons.Select(b => new MessageBoxButton(b.Text, b.Id, b.IsCancel, b.IsDefault)).ToList(), topMost);
        }

        private static ShowMessageResult Show(IMessageBoxFactory factory, string text, string title, bool question)
        {
            var answer = factory.CreateMessageBox(text, title, question ? MessageBoxType.YesNo : MessageBoxType.Ok);
            if (!question)
            {
                return new ShowMessageResult(answer == null ? MessageBoxResponse.None : MessageBoxResponse.Ok);
            }

            return new ShowMessageResult(answer == true ? MessageBoxResponse.Yes : answer == false ? MessageBoxResponse.No : MessageBoxResponse.Cancel);
        }
    }
}
