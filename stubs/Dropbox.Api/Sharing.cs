// Stand-in for Dropbox.Api.Sharing (package not served): a shared link to a stored file is its file:// URI in the
// local store (LocalStore.cs).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Dropbox.Api.Sharing
{
    public sealed class SharedLinkMetadata
    {
        public string Url { get; internal set; }
        public string Name { get; internal set; }
    }

    public sealed class CreateSharedLinkWithSettingsError : RouteError
    {
        public CreateSharedLinkWithSettingsError(string tag) : base(tag) { }
    }
}

namespace Dropbox.Api.Sharing.Routes
{
    public sealed class SharingUserRoutes
    {
        private readonly LocalStore _store;

        internal SharingUserRoutes(LocalStore store) => _store = store;

        /// <summary>
        /// Each call for a path gives a link here; Dropbox instead reports
        /// shared_link_already_exists once that path already has a link.
        /// </summary>
        public Task<SharedLinkMetadata> CreateSharedLinkWithSettingsAsync(string path) => Task.Run(() =>
        {
            var local = _store.ToLocal(path);
            if (local == _store.Root || (!File.Exists(local) && !Directory.Exists(local)))
                throw new ApiException<CreateSharedLinkWithSettingsError>(new CreateSharedLinkWithSettingsError("path/not_found"));
            return new SharedLinkMetadata { Url = new Uri(local).AbsoluteUri, Name = Path.GetFileName(local) };
        });
    }
}
