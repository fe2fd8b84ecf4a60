/*
 * Lists switchable features, numbered from 0 in declaration order. Each carries a
 * FeatureSwitchAttribute whose Name string differs from the member name, so code needing that
 * string must read the attribute rather than call ToString.
 */
namespace SnagitCommonDotNet.FeatureSwitch
{
    public enum SwitchedFeature
    {
        [FeatureSwitchAttribute(Name = "SimplifiedUIBackground")]
        FEATURE_SUI_BACKGROUND = 0,
        [FeatureSwitchAttribute(Name = "Direct2D10")]
        FEATURE_D2D10,
        [FeatureSwitchAttribute(Name = "Direct2D11")]
        FEATURE_D2D11,
        [FeatureSwitchAttribute(Name = "Direct2D11WARP")]
        FEATURE_D2D11_WARP,
        [FeatureSwitchAttribute(Name = "DebugMenu")]
        FEATURE_DEBUG_MENU,
        [FeatureSwitchAttribute(Name = "CursorTool")]
        CursorTool,
        [FeatureSwitchAttribute(Name = "DebugTrayHoverText")]
        DebugTrayHoverText,
        [FeatureSwitchAttribute(Name = "ShowDebugInformation")]
        ShowDebugInformation
    }
}
