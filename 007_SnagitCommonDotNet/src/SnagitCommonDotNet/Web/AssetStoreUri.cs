/*
 * Returns the asset store address. An absolute URL configured in the registry settings wins;
 * otherwise the result is an HTTPS root on the host mapped from the configured server setting.
 */
using System;
using System.Collections.Generic;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using TechSmith.DependencyInjection;

namespace SnagitCommonDotNet.Web
{
    public static class AssetStoreUri
    {
        public static Uri GetUri()
        {
            var configured = Dependency.DependencyContainer.Resolve<IRegistryConfig>().GetValue(StringItem.AssetStoreUrl);
            // A missing or relative value fails TryCreate and falls through to the mapped host.
            if (Uri.TryCreate(configured, UriKind.Absolute, out var configuredUri))
            {
                return configuredUri;
            }

            // With only a scheme and a host, the builder yields the site root on the default port.
            UriBuilder assetStoreUriBuilder = new UriBuilder(Uri.UriSchemeHttps, _serverHostMapping[ActiveTechSmithServer]);
            return assetStoreUriBuilder.Uri;
        }

        private static TechSmithServer ActiveTechSmithServer
        {
            get
            {
                var registryConfig = Dependency.DependencyContainer.Resolve<IRegistryConfig>();
                // The stored integer is cast directly to the server enum, so it has to equal one
                // of the mapped members' values.
                return (TechSmithServer)registryConfig.GetValue(IntItem.TscServer);
            }
        }

        private static readonly Dictionary<TechSmithServer, string> _serverHostMapping = new Dictionary<TechSmithServer, string>
        {
            { TechSmithServer.Dev, "assets-dev.example" },
            { TechSmithServer.Stage, "assets-stage.example" },
            { TechSmithServer.Live, "assets.example" }
        };
    }
}
