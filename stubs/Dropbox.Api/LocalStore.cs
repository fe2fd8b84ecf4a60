// Stand-in for the Dropbox servers behind Dropbox.Api: the account's files live in a local folder.
// Settings (environment variables):
//   DROPBOX_LOCAL_FOLDER      the folder that holds the account's files (default: <LocalApplicationData>/DropboxLocal)
//   DROPBOX_LOCAL_ALLOCATION  the account's space in bytes (default 2 GiB, a basic account)
//   DROPBOX_LOCAL_EMAIL       the account's e-mail address (default <user name>@localhost)
// Upload sessions are kept as files under <temp>/DropboxLocalSessions until they are finished (or a week old).
using System;
using System.IO;
using System.Linq;

namespace Dropbox.Api
{
    internal sealed class LocalStore
    {
        public const string FolderSetting = "DROPBOX_LOCAL_FOLDER";
        public const string AllocationSetting = "DROPBOX_LOCAL_ALLOCATION";
        public const string EmailSetting = "DROPBOX_LOCAL_EMAIL";

        public LocalStore()
        {
            Root = Environment.GetEnvironmentVariable(FolderSetting);
            if (string.IsNullOrEmpty(Root))
                Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DropboxLocal");
            Root = Path.GetFullPath(Root).TrimEnd(Path.DirectorySeparatorChar);
            Directory.CreateDirectory(Root);

            SessionsFolder = Path.Combine(Path.GetTempPath(), "DropboxLocalSessions");
            Directory.CreateDirectory(SessionsFolder);
            foreach (var stale in new DirectoryInfo(SessionsFolder).GetFiles().Where(f => f.LastWriteTimeUtc < DateTime.UtcNow.AddDays(-7)))
                stale.Delete(); // Dropbox lets unfinished upload sessions expire after a week
        }

        public string Root { get; }
        public string SessionsFolder { get; }

        public ulong Allocation =>
            ulong.TryParse(Environment.GetEnvironmentVariable(AllocationSetting), out var bytes) ? bytes : 2UL * 1024 * 1024 * 1024;

        public string Email
        {
            get
            {
                var email = Environment.GetEnvironmentVariable(EmailSetting);
                return string.IsNullOrEmpty(email) ? Environment.UserName + "@localhost" : email;
            }
        }

        public ulong Used => (ulong)new DirectoryInfo(Root).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length);

        /// <summary>The local path of a Dropbox path ("" or "/" is the root). Names match case-insensitively, as on Dropbox.</summary>
        public string ToLocal(string dropboxPath)
        {
            var local = Root;
            foreach (var name in (dropboxPath ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (name == "." || name == ".." || name.IndexOf('\\') >= 0)
                    throw new ArgumentException("Not a valid Dropbox path: " + dropboxPath);

                var existing = Directory.Exists(local)
                    ? Directory.EnumerateFileSystemEntries(local).FirstOrDefault(e => string.Equals(Path.GetFileName(e), name, StringComparison.OrdinalIgnoreCase))
                    : null;
                local = existing ?? Path.Combine(local, name);
            }
            return local;
        }

        /// <summary>The Dropbox path of a local path inside the store, as Dropbox displays it.</summary>
        public string ToDropbox(string localPath) =>
            "/" + localPath.Substring(Root.Length).Replace(Path.DirectorySeparatorChar, '/').Trim('/');
    }
}
