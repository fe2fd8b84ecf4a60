using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.IdentityIntegration
{
    /// <summary>The maker's account (sign-in, purchase); the host's identity module implements it and registers it.</summary>
    public interface IIdentityService
    {
        void Purchase();
    }

    /// <summary>Whether the account features (sign-in, profile) are shown: registered copies only, unless the machine's settings turn them off.</summary>
    public sealed class IdentityCheck
    {
        private readonly IAppUtilsController _appUtils;
        private readonly IRegistryConfig _registry;

        public IdentityCheck(IAppUtilsController appUtils, IRegistryConfig registry)
        {
            _appUtils = appUtils;
            _registry = registry;
        }

        public bool IsAllowed(bool isRegistered) =>
            isRegistered && !(_registry?.GetValue(BoolItem.NoRegistrationDialogSupport) ?? false) && (_appUtils?.AllowAutoUpdateSupport() ?? true);
    }
}
