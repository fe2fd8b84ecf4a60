/*
 * Read-write settings shared across templates: layout, font, colors held as ARGB strings, steps,
 * user name and drop zone image scaling.
 */
using SnagitCommonDotNet.Configuration;

namespace EditorDotNet.CombineImages
{
  public interface IGlobalTemplateSettings
  {
    CanvasLayout Layout { get; set; }
    string FontFamily { get; set; }
    string FontARGBColor { get; set; }
    string CanvasARGBColor { get; set; }
    string StepARGBColor { get; set; }
    bool AddSteps { get; set; }
    string UserName { get; set; }
    DropZoneImageScaleType DropZoneImageScale { get; set; }
  }
}
