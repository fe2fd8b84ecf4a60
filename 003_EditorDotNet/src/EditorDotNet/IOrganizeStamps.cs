namespace EditorDotNet
{
    /// <summary>The organize stamps dialog: categories and their stamps (OrganizeStampsDialogVm).</summary>
    public interface IOrganizeStamps
    {
        /// <summary>Shows the dialog over the editor.</summary>
        void Show();

        /// <summary>Lets the user pick stamp files and adds them to the selected category.</summary>
        void AddStamp();
    }
}
