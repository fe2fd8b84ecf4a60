namespace EditorDotNet.Share
{
  // for constructor injection
  internal interface IEditorShareManager
  {
    /// <summary>
    /// Consumers get only the view model through this interface.
    /// </summary>
    EditorShareViewModel ViewModel { get; }
  }
}
