// Stand-in for Dropbox.Api.Files (package not served): metadata, uploads in one call or as a session of chunks,
// delete, create folder and folder listing, done on the local store (LocalStore.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Dropbox.Api.Files
{
    public abstract class Metadata
    {
        public string Name { get; internal set; }
        public string PathDisplay { get; internal set; }
        public bool IsFile => this is FileMetadata;
        public bool IsFolder => this is FolderMetadata;
        public bool IsDeleted => this is DeletedMetadata;
    }

    /// <summary>
    /// FileMetadata here has only Size beyond name and path; the library's FileMetadata also
    /// carries Id, Rev, ContentHash and modification times.
    /// </summary>
    public sealed class FileMetadata : Metadata
    {
        public ulong Size { get; internal set; }
    }

    public sealed class FolderMetadata : Metadata { }

    public sealed class DeletedMetadata : Metadata { }

    public abstract class WriteMode
    {
        public sealed class Add : WriteMode { public static readonly Add Instance = new Add(); }
        public sealed class Overwrite : WriteMode { public static readonly Overwrite Instance = new Overwrite(); }
    }

    public sealed class CommitInfo
    {
        public CommitInfo(string path, WriteMode mode = null, bool autorename = false)
        {
            Path = path;
            Mode = mode ?? WriteMode.Add.Instance;
            Autorename = autorename;
        }

        public string Path { get; }
        public WriteMode Mode { get; }
        public bool Autorename { get; }
    }

    public sealed class UploadSessionCursor
    {
        public UploadSessionCursor(string sessionId, ulong offset)
        {
            SessionId = sessionId;
            Offset = offset;
        }

        public string SessionId { get; }
        public ulong Offset { get; }
    }

    public sealed class UploadSessionStartResult
    {
        public UploadSessionStartResult(string sessionId) => SessionId = sessionId;

        public string SessionId { get; }
    }

    public sealed class DeleteResult
    {
        public DeleteResult(Metadata metadata) => Metadata = metadata;

        public Metadata Metadata { get; }
    }

    public sealed class CreateFolderResult
    {
        public CreateFolderResult(FolderMetadata metadata) => Metadata = metadata;

        public FolderMetadata Metadata { get; }
    }

    public sealed class ListFolderResult
    {
        public IList<Metadata> Entries { get; internal set; }
        public string Cursor { get; internal set; }
        public bool HasMore { get; internal set; }
    }

    public sealed class GetMetadataError : RouteError { public GetMetadataError(string tag) : base(tag) { } }
    public sealed class UploadError : RouteError { public UploadError(string tag) : base(tag) { } }
    public sealed class UploadSessionLookupError : RouteError { public UploadSessionLookupError(string tag) : base(tag) { } }
    public sealed class DeleteError : RouteError { public DeleteError(string tag) : base(tag) { } }
    public sealed class CreateFolderError : RouteError { public CreateFolderError(string tag) : base(tag) { } }
    public sealed class ListFolderError : RouteError { public ListFolderError(string tag) : base(tag) { } }
}

namespace Dropbox.Api.Files.Routes
{
    public sealed class FilesUserRoutes
    {
        private const int ListPageSize = 1000;
        private readonly LocalStore _store;

        internal FilesUserRoutes(LocalStore store) => _store = store;

        public Task<Metadata> GetMetadataAsync(string path) => Task.Run(() =>
            Describe(_store.ToLocal(path)) ?? throw new ApiException<GetMetadataError>(new GetMetadataError("path/not_found")));

        /// <summary>
        /// Any length of body is accepted here; Dropbox refuses a single upload above 150 MB, and
        /// larger files need an upload session.
        /// </summary>
        public Task<FileMetadata> UploadAsync(string path, WriteMode mode = null, bool autorename = false, Stream body = null) => Task.Run(() =>
        {
            var received = NewSessionFile();
            Append(received, body);
            return Commit(received, new CommitInfo(path, mode, autorename));
        });

        public Task<UploadSessionStartResult> UploadSessionStartAsync(bool close = false, Stream body = null) => Task.Run(() =>
        {
            var session = NewSessionFile();
            Append(session, body);
            return new UploadSessionStartResult(Path.GetFileName(session));
        });

        /// <summary>
        /// close is ignored here, as it is in UploadSessionStartAsync, so a session stays open for
        /// more appends; Dropbox refuses appends to a session that was closed.
        /// </summary>
        public Task UploadSessionAppendV2Async(UploadSessionCursor cursor, bool close = false, Stream body = null) => Task.Run(() =>
            Append(FindSession(cursor), body));

        public Task<FileMetadata> UploadSessionFinishAsync(UploadSessionCursor cursor, CommitInfo commit, Stream body = null) => Task.Run(() =>
        {
            var session = FindSession(cursor);
            Append(session, body);
            return Commit(session, commit);
        });

        public Task<DeleteResult> DeleteV2Async(string path) => Task.Run(() =>
        {
            var local = _store.ToLocal(path);
            var metadata = Describe(local) ?? throw new ApiException<DeleteError>(new DeleteError("path_lookup/not_found"));
            if (metadata.IsFolder)
                Directory.Delete(local, true);
            else
                File.Delete(local);
            return new DeleteResult(metadata);
        });

        /// <summary>
        /// autorename is ignored here, so an existing entry always throws; Dropbox with autorename
        /// set would create the folder under a new name instead.
        /// </summary>
        public Task<CreateFolderResult> CreateFolderV2Async(string path, bool autorename = false) => Task.Run(() =>
        {
            var local = _store.ToLocal(path);
            if (Describe(local) != null)
                throw new ApiException<CreateFolderError>(new CreateFolderError("path/conflict/folder"));
            Directory.CreateDirectory(local);
            return new CreateFolderResult((FolderMetadata)Describe(local));
        });

        /// <summary>The entries of a folder ("" is the root), in pages; ListFolderContinueAsync gives the next page.</summary>
        public Task<ListFolderResult> ListFolderAsync(string path, bool recursive = false) => Task.Run(() => ListPage(path, recursive, 0));

        /// <summary>
        /// The cursor here only encodes a path, a recursion flag and a position, so continuing
        /// gives the next slice of the folder as it is now; Dropbox instead reports changes since
        /// the cursor, with deletions as DeletedMetadata, which this stub never returns.
        /// </summary>
        public Task<ListFolderResult> ListFolderContinueAsync(string cursor) => Task.Run(() =>
        {
            var parts = Encoding.UTF8.GetString(Convert.FromBase64String(cursor)).Split('\n');
            return ListPage(parts[0], parts[1] == "1", int.Parse(parts[2]));
        });

        private ListFolderResult ListPage(string path, bool recursive, int start)
        {
            var local = _store.ToLocal(path);
            if (!Directory.Exists(local))
                throw new ApiException<ListFolderError>(new ListFolderError("path/not_found"));

            var all = Directory.EnumerateFileSystemEntries(local, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .OrderBy(e => e, StringComparer.OrdinalIgnoreCase).ToList();
            var next = start + ListPageSize;
            return new ListFolderResult
            {
                Entries = all.Skip(start).Take(ListPageSize).Select(Describe).ToList(),
                HasMore = next < all.Count,
                Cursor = Convert.ToBase64String(Encoding.UTF8.GetBytes(path + "\n" + (recursive ? "1" : "0") + "\n" + next))
            };
        }

        private Metadata Describe(string local)
        {
            if (local == _store.Root)
                return null; // Dropbox has no metadata for the root
            if (File.Exists(local))
            {
                var info = new FileInfo(local);
                return new FileMetadata { Name = info.Name, PathDisplay = _store.ToDropbox(local), Size = (ulong)info.Length };
            }
            if (Directory.Exists(local))
                return new FolderMetadata { Name = Path.GetFileName(local), PathDisplay = _store.ToDropbox(local) };
            return null;
        }

        private string NewSessionFile()
        {
            var session = Path.Combine(_store.SessionsFolder, Guid.NewGuid().ToString("N"));
            File.WriteAllBytes(session, new byte[0]);
            return session;
        }

        private string FindSession(UploadSessionCursor cursor)
        {
            var session = Path.Combine(_store.SessionsFolder, Path.GetFileName(cursor.SessionId ?? ""));
            if (string.IsNullOrEmpty(cursor.SessionId) || !File.Exists(session))
                throw new ApiException<UploadSessionLookupError>(new UploadSessionLookupError("not_found"));
            if ((ulong)new FileInfo(session).Length != cursor.Offset)
                throw new ApiException<UploadSessionLookupError>(new UploadSessionLookupError("incorrect_offset"));
            return session;
        }

        private static void Append(string session, Stream body)
        {
            if (body == null)
                return;
            using (var file = new FileStream(session, FileMode.Append, FileAccess.Write))
                body.CopyTo(file);
        }

        /// <summary>Stores the received bytes at the commit's path: conflicts and the account's space are checked first.</summary>
        private FileMetadata Commit(string received, CommitInfo commit)
        {
            try
            {
                var target = _store.ToLocal(commit.Path);
                if (target == _store.Root || Directory.Exists(target))
                    throw new ApiException<UploadError>(new UploadError("path/conflict/folder"));

                if (File.Exists(target) && !(commit.Mode is WriteMode.Overwrite))
                {
                    if (!commit.Autorename)
                        throw new ApiException<UploadError>(new UploadError("path/conflict/file"));
                    target = FreeName(target);
                }

                var replaced = File.Exists(target) ? (ulong)new FileInfo(target).Length : 0;
                if (_store.Used - replaced + (ulong)new FileInfo(received).Length > _store.Allocation)
                    throw new ApiException<UploadError>(new UploadError("path/insufficient_space"));

                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(received, target, true);
                return (FileMetadata)Describe(target);
            }
            finally
            {
                File.Delete(received);
            }
        }

        private static string FreeName(string target)
        {
            var folder = Path.GetDirectoryName(target);
            var name = Path.GetFileNameWithoutExtension(target);
            var extension = Path.GetExtension(target);
            for (var i = 1; ; i++)
            {
                var candidate = Path.Combine(folder, $"{name} ({i}){extension}");
                if (!File.Exists(candidate) && !Directory.Exists(candidate))
                    return candidate;
            }
        }
    }
}
