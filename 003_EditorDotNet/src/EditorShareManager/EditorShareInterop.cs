/*
 * Bridges interop calls into the share UI. SetController hands the controller to the EditorShareVm
 * singleton. ShowSelectProgramOutputDialog resolves ProgramOutputManager from the dependency
 * container and opens its dialog with the current document share type, owned by the top panel's
 * parent window handle.
 */
namespace EditorShareManager
{
    using SnagitCommonDotNet.ProgramOutput;
    using static TechSmith.DependencyInjection.Dependency;

    public class EditorShareManagerInterop : IEditorShareManagerInterop
    {
        public void SetController(IEditorShareManagerController pEditorShareManagerController)
        {
            EditorShareVm.Instance().SetController(pEditorShareManagerController);
        }

        public ProgramOutputSettings ShowSelectProgramOutputDialog()
        {
            var programOutputManager = DependencyContainer.Resolve<ProgramOutputManager>();
            var currentType = AccessoryManager.DotNetAccessoryManager.Instance().AccessoriesVm.CurrentDocumentShareType;
            var parentHandle = EditorDotNet.TopPanel.DotNetTopPanel.GetViewModel().ParentHandle;
            return programOutputManager.ShowSelectProgramOutputDialog(currentType, parentHandle);
        }
    }
}
