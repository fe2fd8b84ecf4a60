/*
 * Implements IRegistryConfig in memory for tests. Each value type has its own dictionary keyed by
 * item, setters overwrite entries, and getters return the type's default for items never set. Key
 * existence is delegated to an optional callback.
 */
using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Registry
{
    public class MockRegistryConfig : IRegistryConfig
    {
        private readonly Dictionary<BoolItem, bool> _boolItems = new Dictionary<BoolItem, bool>();
        private readonly Dictionary<IntItem, int> _intItems = new Dictionary<IntItem, int>();
        private readonly Dictionary<StringItem, string> _stringItems = new Dictionary<StringItem, string>();
        private readonly Func<RegistryKeyPath, RegistryKeyRoot, bool> _keyExistsCallbackFunc;

        public MockRegistryConfig(Func<RegistryKeyPath, RegistryKeyRoot, bool> keyExistsCallbackFunc = null)
        {
            _keyExistsCallbackFunc = keyExistsCallbackFunc;
        }

        private U GetValue<T, U>(T item, Dictionary<T, U> dictionary)
        {
            var value = default(U);

            // On a miss, TryGetValue leaves the value at default(U), so an unset bool reads false,
            // an int 0 and a string null.
            dictionary?.TryGetValue(item, out value);

            return value;
        }

        public bool GetValue(BoolItem item)
        {
            return GetValue(item, _boolItems);
        }

        public int GetValue(IntItem item)
        {
            return GetValue(item, _intItems);
        }

        public string GetValue(StringItem item)
        {
            return GetValue(item, _stringItems);
        }

        public void SetValue(BoolItem item, bool value)
        {
            // Setting the same item twice replaces the earlier value rather than throwing as
            // Dictionary.Add would.
            _boolItems[item] = value;
        }

        public void SetValue(IntItem item, int value)
        {
            _intItems[item] = value;
        }

        public void SetValue(StringItem item, string value)
        {
            _stringItems[item] = value;
        }

        public bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            // Without a callback, every key reports as missing.
            return _keyExistsCallbackFunc?.Invoke(keyPath, keyRoot) ?? false;
        }
    }
}
