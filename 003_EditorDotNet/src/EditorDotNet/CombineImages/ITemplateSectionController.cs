/*
 * Edits template sections by string ID: adding, moving up or down, and duplicating, plus top and
 * bottom checks.
 */
using CodeGeneration;

namespace EditorDotNet.CombineImages
{
  [GenerateInteropController]
  public interface ITemplateSectionController
  {
    void AddSection(string sourceSectionId, string selectedSectionId, string userName);
    void MoveSection(string sectionId, bool upwards);
    void DuplicateSection(string sectionId);
    bool IsTopSection(string sectionId);
    bool IsBottomSection(string sectionId);
  }
}
