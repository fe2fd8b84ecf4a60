/*
 * Yes-or-no queries on beta state, registration and automatic update support.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface IAppUtilsController
    {
        bool IsBetaActive();
        bool AllowRegistrationDialog();
        bool AllowAutoUpdateSupport();
        bool AllowUserToRegister();
    }
}
