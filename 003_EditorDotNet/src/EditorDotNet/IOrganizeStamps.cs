namespace EditorDotNet
{
    /// <summary>The organize-stamps dialog: opened from the stamp tool's gallery and, to add stamps, from the File menu.</summary>
    public interface IOrganizeStamps
    {
        void Show();

        void AddStamp();
    }
}
