/*
 * Base class for settings read from and written to the registry, each described by a
 * ConfigItemAttribute on the member named by a value's ToString, such as an enum value. A subclass
 * calls GetConfigItemAttribute and passes the result to GetValue or SetValue. These pick the
 * registry view that matches the process bitness and go through the injected key wrapper. Every
 * exception is swallowed: reads return the caller's fallback and writes do nothing. KeyExists
 * takes its path from the DescriptionAttribute on a RegistryKeyPath member and has no such
 * protection.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    public abstract class RegistryConfigItemBase
    {
        private readonly IRegistryKeyWrapper _keyWrapper;

        protected RegistryConfigItemBase(IRegistryKeyWrapper keyWrapper)
        {
            _keyWrapper = keyWrapper;
        }

        protected T GetValue<T>(ConfigItemAttribute itemAttr, T fallbackValue)
        {
            try
            {
                if (itemAttr != null)
                {
                    var view = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;
                    // DefaultValue from the attribute is what comes back when the key or value is
                    // missing; fallbackValue applies only when the attribute is null or reading or
                    // casting fails.
                    var value = _keyWrapper.GetValue(itemAttr.KeyRoot, view, itemAttr.KeyPath, itemAttr.KeyName, itemAttr.DefaultValue);

                    // we really only need to worry about true/false values as ints
                    var valueAsBool = value as bool?;
                    // A DWORD stored for a bool setting arrives as an int: 1 becomes true and 0
                    // becomes false.
                    if (valueAsBool == null && typeof(T) == typeof(bool) && itemAttr.ValueType == RegistryValueKind.DWord)
                        return (T)(object)Convert.ToBoolean((int) value);

                    // A stored value of any other mismatched type makes this cast throw, and the
                    // catch then returns fallbackValue.
                    return (T)value;
                }
            }
            catch (Exception)
            {
                // Trouble reading, so fall back to returning the given fallback value
            }

            return fallbackValue;
        }

        protected void SetValue(ConfigItemAttribute itemAttr, object value)
        {
            try
            {
                // A null attribute or a read-only item is ignored without any signal to the
                // caller.
                if (itemAttr != null && itemAttr.ReadOnly == false)
                {
                    var view = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;
                    _keyWrapper.SetValue(itemAttr.KeyRoot, view, itemAttr.KeyPath, itemAttr.KeyName, value, itemAttr.ValueType);
                }
            }
            catch (Exception)
            {
                // Trouble writing. So do nothing.
            }
        }

        protected bool KeyExists(RegistryKeyPath keyPath, RegistryKeyRoot keyRoot)
        {
            // Finds the field that keyPath names and uses its Description as the path; a member
            // with no description gives an empty path.
            var attributes = (DescriptionAttribute[])keyPath.GetType().GetField(keyPath.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            var path = attributes.Length > 0 ? attributes[0].Description : String.Empty;
            // Any root other than HKCU maps to the local-machine hive.
            var hive = keyRoot == RegistryKeyRoot.HKCU ? RegistryHive.CurrentUser : RegistryHive.LocalMachine;
            var view = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;
            return _keyWrapper.KeyExists(hive, view, path);
        }
        
        protected ConfigItemAttribute GetConfigItemAttribute<T>(T item)
        {
            // For an enum, ToString gives the member name that GetMember looks up. An undefined
            // number such as "5", or a combined flags value, finds no member and gives null.
            var memInfo = item.GetType().GetMember(item.ToString());
            if (memInfo.Any())
            {
                var attributes = memInfo[0].GetCustomAttributes(typeof(ConfigItemAttribute), false);
                if (attributes.Any())
                {
                    return attributes[0] as ConfigItemAttribute;
                }
            }

            return null;
        }
    }
}
