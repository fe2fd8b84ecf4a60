// Stand-in for Dropbox.Api's DropboxClient, OAuth2Response and exceptions (package not served). The client works on
// the local store (LocalStore.cs) instead of the Dropbox servers; it accepts any non-empty access token and never
// issues one itself.
using System;
using Dropbox.Api.Files.Routes;
using Dropbox.Api.Sharing.Routes;
using Dropbox.Api.Users.Routes;

namespace Dropbox.Api
{
    public sealed class DropboxClient
    {
        public DropboxClient(string oauth2AccessToken)
        {
            if (string.IsNullOrEmpty(oauth2AccessToken))
                throw new ArgumentNullException(nameof(oauth2AccessToken));

            var store = new LocalStore();
            Files = new FilesUserRoutes(store);
            Users = new UsersUserRoutes(store);
            Sharing = new SharingUserRoutes(store);
        }

        public FilesUserRoutes Files { get; }
        public UsersUserRoutes Users { get; }
        public SharingUserRoutes Sharing { get; }
    }

    /// <summary>The result of a sign-in: the token and the id of the account it belongs to.</summary>
    public sealed class OAuth2Response
    {
        public OAuth2Response(string accessToken, string uid)
        {
            AccessToken = accessToken;
            Uid = uid;
        }

        public string AccessToken { get; }
        public string Uid { get; }
    }

    public class DropboxException : Exception
    {
        public DropboxException(string message) : base(message) { }
    }

    /// <summary>A route's own error (e.g. path/not_found), as the Dropbox API reports it.</summary>
    public class ApiException<TError> : DropboxException where TError : RouteError
    {
        public ApiException(TError error) : base(error.Tag) { }
    }

    /// <summary>Base of the route error types: the error's tag, e.g. "path/conflict/file".</summary>
    public abstract class RouteError
    {
        protected RouteError(string tag) => Tag = tag;

        public string Tag { get; }

        public override string ToString() => Tag;
    }
}
