/*
 * Attribute carrying a Name string that GetFeatureName reads from enum fields.
 */
using System;

namespace SnagitCommonDotNet.FeatureSwitch
{
    public class FeatureSwitchAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
