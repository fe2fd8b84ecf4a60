/*
 * Which side panel is shown: none, effects or properties, with explicit values 0, 1 and 2.
 */
using CodeGeneration;

namespace EditorDotNet.Utils
{
    [GenerateInteropDataObject]
    public enum SidePanelState
    {
        Hidden = 0,
        EffectsVisible = 1,
        PropertiesVisible = 2
    }
}
