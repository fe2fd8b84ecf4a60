/*
 * Read/write flags that record whether certain commands have been run.
 */
namespace EditorDotNet.Commands
{
    public interface ICommandHistory
    {
        bool HaveRunFileImportToLibrary { get; set; }
        bool HaveRunCombineVideos { get; set; }
    }
}
