/*
 * Extension method that returns the Name from a SwitchedFeature member's FeatureSwitchAttribute,
 * or the member's own name when it has none.
 */
namespace SnagitCommonDotNet.FeatureSwitch
{
    public static class FeatureSwitchConstants
    {
        public static string GetFeatureName(this SwitchedFeature feature)
        {
            var fieldInfo = feature.GetType().GetField(feature.ToString());
            var featureSwitchAttributes = fieldInfo.GetCustomAttributes(typeof (FeatureSwitchAttribute), false) as FeatureSwitchAttribute[];
            // With no attribute on the enum member, the result is the member's ToString text.
            if (featureSwitchAttributes != null && featureSwitchAttributes.Length == 1)
            {
                return featureSwitchAttributes[0].Name;
            }
            return feature.ToString();
        }
    }
}
