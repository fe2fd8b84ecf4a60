namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>Whether a switched feature is on, and turning it on or off (FeatureSwitchManager; also for the host).</summary>
    public interface IFeatureSwitch
    {
        /// <summary>
        /// Each feature is named in SwitchedFeature, whose FeatureSwitchAttribute carries the
        /// switch's string name.
        /// </summary>
        bool IsFeatureEnabled(SwitchedFeature feature);
        void SetFeatureSwitchEnabled(SwitchedFeature feature, bool enabled);
    }
}
