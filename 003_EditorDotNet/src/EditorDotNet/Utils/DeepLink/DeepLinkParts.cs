/*
 * Parses a deep link URL into a scheme, a schema version from the host, an instruction from the
 * path and a query collection. It then turns that query into the asset version, relative download
 * path, file format and token that a download needs. Both types record validity instead of
 * throwing, and callers check IsValid before using the fields. The file format comes from a format
 * parameter nested inside the download path's own query string.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Web;
using Version = System.Version;

namespace EditorDotNet.Utils.DeepLink
{
    /// <summary>
    /// The constructor fills every field once, and IsValid is true only when every part parsed and
    /// none is empty.
    /// </summary>
    public struct DownloadQueryData
    {
        public Version AssetVersion;
        public Uri     DownloadPath;
        public string  FileType;
        public string  Token;

        public bool   IsValid;
    
        
        public DownloadQueryData(NameValueCollection query)
        {
            // IsValid starts from the version parse and each later check is ANDed in, so a single
            // failure leaves it false while the remaining fields are still filled.
            IsValid = Version.TryParse(query.Get("assetVersion"), out AssetVersion);
            var downloadPath = query.Get("downloadPath");
            IsValid &= !string.IsNullOrEmpty(downloadPath);
            // Only a relative URI is accepted, since it is resolved against the asset store base
            // address when downloading.
            IsValid &= Uri.TryCreate(downloadPath, UriKind.Relative, out DownloadPath);
            FileType = string.Empty;
            if (IsValid)
            {
                var downloadPathString = DownloadPath.ToString();
                // IndexOf returns -1 when there is no '?', so Substring(0) parses the whole path
                // as a query; "assets/42?format=PNG" yields format "PNG", stored as "png".
                var unescapedValues = HttpUtility.ParseQueryString(downloadPathString.Substring(downloadPathString.IndexOf('?') + 1));
                // A missing format parameter leaves FileType null, which the next check rejects.
                FileType = unescapedValues.Get("format")?.ToLower();
                IsValid &= !string.IsNullOrEmpty(FileType);
            }
            // The token is read even when earlier checks have failed.
            Token = query.Get("token");
            IsValid &= !string.IsNullOrEmpty(Token);
        }
    }

    public class DeepLinkData
    {
        const string _deepLinkScheme = "techsmithsnagit";

        public string Scheme;
        public int SchemaVersion;
        public string Instruction;
        public NameValueCollection Query;

        public DeepLinkData(string deepLink)
        {
            if (!Uri.TryCreate(deepLink, UriKind.Absolute, out var uri))
            {
                return;
            }

            Scheme = uri.Scheme;
            // A host of "v1" gives schema version 1.
            SchemaVersion = StringToVersion(uri.Host);
            Instruction = CleanInstruction(uri.LocalPath);
            Query = HttpUtility.ParseQueryString(uri.Query);
        }

        private int StringToVersion(string versionString)
        {
            // Stays -1 when the host has no 'v' followed by digits; a digit run too large for int
            // makes TryParse set 0, and IsValid rejects both cases.
            var version = -1;
            var rgx = new Regex(@"v[\d]{1,10}");
            if (rgx.IsMatch(versionString))
            {
                int.TryParse(Regex.Match(versionString, @"\d{1,10}").Value, out version);
            }
            return version;
        }

        private string CleanInstruction(string instructionString)
        {
            // Strips the slashes of the URI path, so "/assetimport/" becomes "assetimport".
            return instructionString.Trim(' ', '/');
        }

        public bool IsValid()
        {
            // The scheme is compared case-insensitively, and a URL that failed to parse leaves
            // Scheme null, so it fails here.
            return string.Equals(Scheme, _deepLinkScheme, StringComparison.OrdinalIgnoreCase) &&
                   SchemaVersion > 0 &&
                   !string.IsNullOrEmpty(Instruction);
        }

        public DownloadQueryData GetDownloadQueryData()
        {
            return new DownloadQueryData(Query);
        }
    }
}
