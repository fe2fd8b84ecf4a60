namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The answer of an error dialog, with the values of System.Windows.MessageBoxResult. IErrorDialog (same
    /// namespace) binds to this one, so that code that only reads the answer (the plug-in installer) does not load
    /// PresentationFramework; ErrorDialog maps the WPF answer onto it.
    /// </summary>
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
