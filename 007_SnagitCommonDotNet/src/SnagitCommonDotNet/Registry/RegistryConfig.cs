/*
 * Static facade that forwards every get, set and key check to a single IRegistryConfig taken from
 * the dependency container.
 */
using TechSmith.DependencyInjection;

namespace SnagitCommonDotNet.Registry
{
    public static class RegistryConfig
    {
        private static IRegistryConfig _config;
        private static IRegistryConfig Config
        {
            get
            {  
                // Resolves on first use and caches the result, so the container must be configured
                // before the first call, and later registration changes are not picked up.
                return _config ?? (_config = Dependency.DependencyContainer.Resolve<IRegistryConfig>());
            }
        }

        public static bool GetValue(BoolItem item)
        {
            return Config.GetValue(item);
        }

        public static int GetValue(IntItem item)
        {
           return Config.GetValue(item);
        }

        public static string GetValue(StringItem item)
        {
            return Config.GetValue(item);
        }

        public static void SetValue(BoolItem item, bool value)
        {
            Config.SetValue(item, value);
        }

        public static void SetValue(IntItem item, int value)
        {
            Config.SetValue(item, value);
        }

        public static void SetValue(StringItem item, string value)
        {
            Config.SetValue(item, value);
        }

        public static bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            return Config.KeyExists(keyPath, keyRoot);
        }
    }
}
