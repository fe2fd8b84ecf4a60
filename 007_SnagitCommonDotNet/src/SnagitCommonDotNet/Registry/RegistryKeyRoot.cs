/*
 * Names the two registry roots used: local machine and current user.
 */
namespace SnagitCommonDotNet.Registry
{
    public enum RegistryKeyRoot
    {
        HKLM,
        HKCU
    }
}
