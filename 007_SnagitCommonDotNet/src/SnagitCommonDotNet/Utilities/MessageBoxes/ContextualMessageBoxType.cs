namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>Messages about a context (the newer name of ContextSensitiveError's kind of message).</summary>
    public enum ContextualMessageBoxType
    {
        /// <summary>Goes to the internal log only; the user is not shown a message.</summary>
        ErrorToInternalLog,
        CannotReadCustomStampDirectory,
        FontCopyrights,
        ThemeDelete,

        // Combine images: installed templates newer than this version ("… Major/MinorVersion"), some others usable ("ButSomeAreAvailable").
        CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMajorVersion,
        CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMinorVersion,
        CombineImagesTemplateGalleryMultipleTemplatesUnavailableDueToMinorVersionButSomeAreAvailable,
        CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMajorVersion,
        CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMinorVersion,
        CombineImagesTemplateGallerySomeTemplatesUnavailableDueToMinorVersionButSomeAreAvailable,

        // Combine images: the host could not read templates (names) or an object of a template (name).
        CombineImagesTemplateError,
        CombineImagesTemplateObjectError
    }
}
