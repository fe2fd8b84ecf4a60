using System;

namespace SnagitCommonDotNet
{
  public interface IToasterInterop
  {
    /// <summary>
    /// Show the WindowsStoreNotification windows
    /// </summary>
    /// <param name="title">title line</param>
    /// <param name="body">body lines</param>
    /// <param name="iconHandle">icon handle to show</param>
    /// <param name="clipboardStr">Copy to clipboard</param>
    void ShowToaster(string title, string body, IntPtr iconHandle, string clipboardStr);
  }
}
