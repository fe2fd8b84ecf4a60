/*
 * Declares one interop call that shows the select-program-output dialog and returns the chosen
 * settings.
 */
using CodeGeneration;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Settings;

namespace EditorShareManager
{
    [GenerateInteropInterface]
    public partial interface IEditorShareManagerInterop
    {
        ProgramOutputSettings ShowSelectProgramOutputDialog();
    }
}
