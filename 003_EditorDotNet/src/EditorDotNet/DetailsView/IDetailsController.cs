/*
 * Supplies the details list for the current document.
 */
using CodeGeneration;

namespace EditorDotNet.DetailsView
{
  [GenerateInteropController]
  public interface IDetailsController
  {
    InteropDetailsList GetDetailsForCurrentDocument();
  }
}
