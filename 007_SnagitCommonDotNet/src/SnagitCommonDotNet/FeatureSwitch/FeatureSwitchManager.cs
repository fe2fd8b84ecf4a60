namespace SnagitCommonDotNet.FeatureSwitch
{
    /// <summary>
    /// Provides a means for determining whether or not a feature is enabled.
    /// </summary>
    public class FeatureSwitchManager : IFeatureSwitch
    {
        /// <summary>
        /// Gets a static instance of the FeatureSwitchManager in an attempt to simplify consumption of this service.
        /// </summary>
        public static FeatureSwitchManager Instance()
        {
            // Returns the most recently constructed manager, or null if none has been constructed
            // yet.
            return _instance;
        }

        /// <summary>
        /// Constructs an instance of the FeatureSwitchManager with a given controller.
        /// </summary>
        /// <param name="controller">The controller that should be used to obtain the status of feature switches.</param>
        public FeatureSwitchManager(IFeatureSwitchController controller)
        {
            // Each construction replaces the shared instance, so Instance() follows the last
            // controller given.
            _instance = this;
            _controller = controller;
        }

        /// <summary>
        /// Determines whether or not a given switched feature is enabled.
        /// </summary>
        /// <param name="feature">The feature in question.</param>
        /// <returns><c>true</c> if the feature is enabled; otherwise, <c>false</c></returns>
        public bool IsFeatureEnabled(SwitchedFeature feature)
        {
            // The controller is queried by feature name, so the mapping in FeatureSwitchConstants
            // decides which switch is read.
            return _controller.IsFeatureEnabled(FeatureSwitchConstants.GetFeatureName(feature));
        }

        public void SetFeatureSwitchEnabled(SwitchedFeature feature, bool enabled)
        {
            // Writes under the same name that IsFeatureEnabled reads.
            _controller.SetFeatureSwitchEnabled(FeatureSwitchConstants.GetFeatureName(feature), enabled);
        }
        #region Member Variables
        private static FeatureSwitchManager _instance;
        private readonly IFeatureSwitchController _controller;
        #endregion
    }
}
