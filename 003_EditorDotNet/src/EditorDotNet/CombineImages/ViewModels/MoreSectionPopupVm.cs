/*
 * Backs a popup menu for one template section, moving it up or down or duplicating it by passing
 * the stored section id to the controller. The top and bottom flags are asked of the controller on
 * every read rather than cached.
 */
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.CombineImages.ViewModels
{
   public class MoreSectionPopupVm : ViewModelBase
   {
      private readonly string _sourceSectionId;
      private readonly ITemplateSectionController _controller;
      private RelayCommand _moveUpCommand;
      private RelayCommand _duplicateCommand;
      private RelayCommand _moveDownCommand;

      public MoreSectionPopupVm(string sourceSectionId, ITemplateSectionController controller)
      {
         _sourceSectionId = sourceSectionId;
         _controller = controller;
      }

      /// <summary>
      /// The second argument of MoveSection is true for moving up here and false in
      /// MoveDownCommand.
      /// </summary>
      public RelayCommand MoveUpCommand => _moveUpCommand ?? (_moveUpCommand = new RelayCommand(() =>
         {
            _controller.MoveSection(_sourceSectionId, true);
         }));

      public RelayCommand DuplicateCommand => _duplicateCommand ?? (_duplicateCommand = new RelayCommand(() =>
      {
         _controller.DuplicateSection(_sourceSectionId);
      }));

      public RelayCommand MoveDownCommand => _moveDownCommand ?? (_moveDownCommand = new RelayCommand(() =>
         {
            _controller.MoveSection(_sourceSectionId, false);
         }));

      public bool IsTopmostSection => _controller.IsTopSection(_sourceSectionId);

      public bool IsBottommostSection => _controller.IsBottomSection(_sourceSectionId);
   }
}
