/*
 * Describes how an enum field maps to a registry value: its name, kind, default, hive, key path
 * and read-only flag. The enum-based constructor turns a RegistryKeyPath into a path string
 * through its Description attribute and forwards to the string-based constructor, which stores
 * everything and maps the root to a hive.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ConfigItemAttribute : Attribute
    {
        public string KeyName { get; private set; }
        public RegistryValueKind ValueType { get; private set; }
        public object DefaultValue { get; private set; }
        public RegistryHive KeyRoot { get; private set; }
        public string KeyPath { get; private set; }
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// When root and path are omitted, they default to HKLM and the SnagitVersion key path.
        /// </summary>
        public ConfigItemAttribute(
            string keyName, RegistryValueKind valueType, object defaultValue,
            RegistryKeyRoot keyRoot = RegistryKeyRoot.HKLM, RegistryKeyPath keyPath = RegistryKeyPath.SnagitVersion, bool readOnly = false)
            : this(keyName, valueType, defaultValue, keyRoot, GetKeyPathString(keyPath), readOnly)
        {
        }

        public ConfigItemAttribute(
            string keyName, RegistryValueKind valueType, object defaultValue,
            RegistryKeyRoot keyRoot, string keyPath, bool readOnly)
        {
            KeyName = keyName;
            ValueType = valueType;
            DefaultValue = defaultValue;
            // Only HKLM maps to LocalMachine; every other RegistryKeyRoot value becomes
            // CurrentUser.
            switch (keyRoot)
            {
                case RegistryKeyRoot.HKLM:
                    KeyRoot = RegistryHive.LocalMachine;
                    break;
                default:
                    KeyRoot = RegistryHive.CurrentUser;
                    break;
            }

            KeyPath = keyPath;
            ReadOnly = readOnly;
        }
        
        private static string GetKeyPathString(RegistryKeyPath keyPath)
        {
            // Reads the Description attribute on the enum member itself, so each RegistryKeyPath
            // value needs one to yield a path.
            var registryAttributes = (DescriptionAttribute[])keyPath.GetType().GetField(keyPath.ToString()).
                GetCustomAttributes(typeof(DescriptionAttribute), false);

            // A member without a Description gives an empty path rather than an error.
            if (0 == registryAttributes.Length)
            {
                return string.Empty;
            }

            return registryAttributes[0].Description;
        }
    }
}
