using System.Windows.Controls.Primitives;

namespace EditorDotNet.TopPanel.Controls
{
  /// <summary>
  /// This class wraps ToggleButton and prevents it's default toggle behaviors
  /// </summary>
  public class LockToggleButton : ToggleButton
  {
    protected override void OnToggle()
    {
      return;
    }
  }
}
