using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// The text of each contextual message: the resource string named after its type, else the English text here, else
    /// the type's name with the parameter. {0} is the parameter (a name, or names joined by "\", \"").
    /// </summary>
    public static class ContextualMessages
    {
        private static readonly Dictionary<ContextualMessageBoxType, string> Texts = new Dictionary<ContextualMessageBoxType, string>
        {
            { ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMajorVersion, "The templates \"{0}\" were made with a newer version of Snagit and cannot be used. Update Snagit to use them." },
            { ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMajorVersion, "The template \"{0}\" was made with a newer version of Snagit and cannot be used. Update Snagit to use it." },
            { ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMinorVersion, "The templates \"{0}\" need a newer version of Snagit. Update Snagit to use them." },
            { ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMinorVersion, "The template \"{0}\" needs a newer version of Snagit. Update Snagit to use it." },
            { ContextualMessageBoxType.CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMinorVersionButSomeAreAvailable, "The templates \"{0}\" need a newer version of Snagit; the other templates were installed." },
            { ContextualMessageBoxType.CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMinorVersionButSomeAreAvailable, "The template \"{0}\" needs a newer version of Snagit; the other templates were installed." },
            { ContextualMessageBoxType.CombineImagesTemplateError, "These templates could not be read: {0}." },
            { ContextualMessageBoxType.CombineImagesTemplateObjectError, "Some objects of the template \"{0}\" could not be added." },
        };

        /// <summary>The message to show; null for messages that only go to the log.</summary>
        public static string MessageOf(ContextualMessageBoxType type, string messageParameter)
        {
            if (type == ContextualMessageBoxType.ErrorToInternalLog)
            {
                return null;
            }

            var format = SnagitCommonDotNetRes.Resources.ResourceManager.GetString(type.ToString());
            if (string.IsNullOrEmpty(format) && !Texts.TryGetValue(type, out format))
            {
                return string.IsNullOrEmpty(messageParameter) ? type.ToString() : type + ": \"" + messageParameter + "\"";
            }

            return format.Contains("{0}") ? string.Format(format, messageParameter) : format;
        }
    }
}
