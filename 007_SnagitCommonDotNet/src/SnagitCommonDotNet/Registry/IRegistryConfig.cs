/*
 * Reads and writes settings chosen by enum item, with one overload each for bool, int and string,
 * and checks whether a key exists under a root.
 */
namespace SnagitCommonDotNet.Registry
{
    public interface IRegistryConfig
    {
        bool GetValue(BoolItem item);
        int GetValue(IntItem item);
        string GetValue(StringItem item);
        void SetValue(BoolItem item, bool value);
        void SetValue(IntItem item, int value);
        void SetValue(StringItem item, string value);

        bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot);
    }
}
