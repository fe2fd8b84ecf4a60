using CodeGeneration;

namespace EditorDotNet.Translation
{
    /// <summary>
    /// The state of a translation (the XLIFF 1.2 <c>state</c> attribute of a <c>target</c>); XliffParser maps the
    /// attribute's values, with '-' as '_' and <c>new</c> as <c>new_</c>.
    /// </summary>
    [GenerateInteropDataObject]
    public enum TargetState
    {
        /// <summary>
        /// Being first, unspecified is the enum's zero value and therefore the default of an unset
        /// TargetState.
        /// </summary>
        unspecified,
        final,
        needs_adaptation,
        needs_l10n,
        needs_review_adaptation,
        needs_review_l10n,
        needs_review_translation,
        needs_translation,
        /// <summary>
        /// The trailing underscore is there because new is a C# keyword.
        /// </summary>
        new_,
        signed_off,
        translated
    }
}
