namespace SnagitCommonDotNet.Progress
{
    /// <summary>A progress window for a long task (a download), with an optional cancel.</summary>
    public interface IProgressBar
    {
        void Show(IProgressBarController controller, string title, bool isDeterminate, string message,
                  bool showMessage, bool canCancel, bool topmost, bool showPercent, bool centerOnOwner, bool closeWhenDone);

        void UpdateProgressPercent(int percent, bool visible, bool done);

        /// <summary>
        /// Lets the task poll for cancellation as well as hearing of it through
        /// IProgressBarController.ProgressCanceled.
        /// </summary>
        bool IsProgressCanceled();
    }

    /// <summary>Told when the user cancels the task shown by an <see cref="IProgressBar"/>.</summary>
    public interface IProgressBarController
    {
        void ProgressCanceled();
    }
}
