/*
 * Wraps RegistryKey: each call opens the base key for a hive and view, works on one subkey, and
 * disposes both. A missing subkey makes GetValue return the default and KeyExists return false.
 * SetValue creates the subkey path when it does not exist.
 */
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    public class RegistryKeyWrapper : IRegistryKeyWrapper
    {
        public object GetValue(RegistryHive hive, RegistryView view, string path, string name, object defaultValue)
        {
            // Keys are closed after use: open handles leak, and Mono writes a key's values back when it closes.
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (var key = baseKey.OpenSubKey(path))
            {
                var value = key?.GetValue(name, defaultValue);
                // The inner GetValue covers a missing value; the coalesce covers a missing subkey.
                return value ?? defaultValue;
            }
        }

        public void SetValue(RegistryHive hive, RegistryView view, string path, string name, object value, RegistryValueKind kind)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (var key = baseKey.CreateSubKey(path))
            {
                // Once CreateSubKey has succeeded, a write failure such as denied access throws to
                // the caller.
                key?.SetValue(name, value, kind);
            }
        }

        public bool KeyExists(RegistryHive hive, RegistryView view, string path)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (var key = baseKey.OpenSubKey(path))
            {
                return key != null;
            }
        }
    }
}
