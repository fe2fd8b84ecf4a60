using System;

namespace EditorDotNet
{
  public static class WindowsSearchItemPathConverter
  {
    public static string ItemPathFromUrl(string fileUrl)
    {
      try
      {
        // Escaping leaves '#' alone, which would start a fragment and drop the rest of the path,
        // so it is encoded to keep it in LocalPath.
        var uri = new Uri(Uri.EscapeUriString(fileUrl).Replace("#", "%23"));  //uri wants # -> %23 for ease of readability on our end use %23
        return uri.LocalPath;
      }
      catch (Exception)
      {
        // Null or unparseable input yields an empty string instead of an exception.
        return string.Empty;
      }
    }
  }
}
