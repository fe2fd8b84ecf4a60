namespace SnagitCommonDotNet.OCR
{
    /// <summary>
    /// Grab Text (optical character recognition) on the current capture. The host's OCR module implements it and
    /// registers it; the editor's menu and in-app messages call it.
    /// </summary>
    public interface IOcr
    {
        /// <summary>
        /// All four flags are positional bools. Name them at call sites, since swapping two still
        /// compiles.
        /// </summary>
        void DoOcr(bool showSuccessDialog, bool showFailDialog, bool doFieldGuideAnimation, bool ignoreUsingOcr);
    }
}
