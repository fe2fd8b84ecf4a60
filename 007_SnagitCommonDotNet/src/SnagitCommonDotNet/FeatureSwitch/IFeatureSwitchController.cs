/*
 * Reads and sets the on/off state of features identified by name strings.
 */
namespace SnagitCommonDotNet.FeatureSwitch
{
    public interface IFeatureSwitchController
    {
        bool IsFeatureEnabled(string featureName);
        void SetFeatureSwitchEnabled(string featureName, bool enabled);
    }
}
