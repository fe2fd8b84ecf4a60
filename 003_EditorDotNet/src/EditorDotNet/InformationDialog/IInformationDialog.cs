namespace EditorDotNet.InformationDialog
{
    /// <summary>
    /// Interface for showing simple pop up dialog with a title and message
    /// </summary>
    public interface IInformationDialog
    {
        /// <summary>
        /// Displays a title and message for only a few seconds
        /// Functional interfaces should shoot and forget messages
        /// </summary>
        /// <param name="title">title to display in bold</param>
        /// <param name="message">message to display below</param>
        void Show(string title, string message);
    }
}
