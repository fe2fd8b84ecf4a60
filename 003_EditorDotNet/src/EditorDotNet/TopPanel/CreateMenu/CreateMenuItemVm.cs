/*
 * View model for one create-menu entry. Glyph, title and description go through SetProperty, while
 * IsLastItem and ItemActionCommand are plain auto-properties set directly.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.CreateMenu
{
   public class CreateMenuItemVm : ViewModelBase
   {
      private string _glyphName;
      public string GlyphName
      {
         get => _glyphName;
         set => SetProperty(ref _glyphName, value);
      }

      private string _title;
      public string Title
      {
         get => _title;
         set => SetProperty(ref _title, value);
      }

      private string _description;
      public string Description
      {
         get => _description;
         set => SetProperty(ref _description, value);
      }

      public bool IsLastItem { get; set; }

      public ICommand ItemActionCommand { get; set; }
   }
}
