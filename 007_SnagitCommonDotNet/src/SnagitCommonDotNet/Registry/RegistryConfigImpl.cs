/*
 * Reads and writes real registry values for each item by looking up its ConfigItemAttribute and
 * passing it to the base class's typed GetValue and SetValue.
 */
namespace SnagitCommonDotNet.Registry
{
    public class RegistryConfigImpl : RegistryConfigItemBase, IRegistryConfig
    {
        /// <summary>
        /// The parameterless constructor uses a RegistryKeyWrapper; the other accepts any
        /// IRegistryKeyWrapper so registry access can be swapped out.
        /// </summary>
        public RegistryConfigImpl()
            : this(new RegistryKeyWrapper())
        {
        }

        public RegistryConfigImpl(IRegistryKeyWrapper keyWrapper)
            : base(keyWrapper)
        {
        }

        public bool GetValue(BoolItem item)
        {
            // Passes false, an empty string and 0 as the per-type fallback argument to the base
            // GetValue.
            return GetValue(GetConfigItemAttribute(item), false);
        }

        public string GetValue(StringItem item)
        {
            return GetValue(GetConfigItemAttribute(item), string.Empty);
        }

        public int GetValue(IntItem item)
        {
            return GetValue(GetConfigItemAttribute(item), 0);
        }

        public void SetValue(BoolItem item, bool value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }


        public void SetValue(IntItem item, int value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }

        public void SetValue(StringItem item, string value)
        {
            SetValue(GetConfigItemAttribute(item), value);
        }

        public bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            // The explicit base call keeps this interface method from calling itself recursively.
            return base.KeyExists(keyPath, keyRoot);
        }

    }
}
