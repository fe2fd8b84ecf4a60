/*
 * Shows the current document's details and refreshes its title.
 */
using CodeGeneration;

namespace EditorDotNet.DetailsView
{
  [GenerateInteropInterface]
  public interface IDetailsView
  {
    void ShowCurrentDocumentDetails();
    
    void RefreshDocumentTitle();
  }
}
