/*
 * Shows an error dialog by error kind and returns the WPF MessageBoxResult.
 */
using System.Windows;

namespace SnagitCommonDotNet.Utilities
{
    public interface IErrorDialog
    {
        MessageBoxResult Show(GenericError errorType);
        MessageBoxResult Show(ContextSensitiveError errorType, string data);
    }
}
