/*
 * Raw registry access addressed by hive, 32-bit or 64-bit view, subkey path and value name, with a
 * caller-given default for reads.
 */
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    public interface IRegistryKeyWrapper
    {
        object GetValue(RegistryHive hive, RegistryView view, string path, string name, object defaultValue);
        void SetValue(RegistryHive hive, RegistryView view, string path, string name, object value, RegistryValueKind kind);

        bool KeyExists(RegistryHive hive, RegistryView view, string path);
    }
}
