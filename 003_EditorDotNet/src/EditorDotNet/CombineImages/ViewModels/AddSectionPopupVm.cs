/*
 * Backs a popup of template sections: clicking one stores its parsed id and then raises
 * SectionSelected, so handlers read SelectedSectionId after the event. TemplateSections is the
 * caller's own collection, not a copy.
 */
using System;
using System.Collections.ObjectModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.CombineImages.ViewModels
{
    public class AddSectionPopupVm : ViewModelBase
    {
        public ObservableCollection<TemplateSectionVm> TemplateSections { get; }

        private Guid _selectedSectionId;
        public Guid SelectedSectionId => _selectedSectionId;

        private RelayCommand<TemplateSectionVm> _sectionClickedCommand;

        public event EventHandler SectionSelected;

        public AddSectionPopupVm(ObservableCollection<TemplateSectionVm> templateSections)
        {
            TemplateSections = templateSections;
        }

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public RelayCommand<TemplateSectionVm> SectionClickedCommand =>
            _sectionClickedCommand ?? (_sectionClickedCommand = new RelayCommand<TemplateSectionVm>(SelectSection));

        private void SelectSection(TemplateSectionVm clickedSection)
        {
            if (clickedSection == null)
                return;

            // If the id fails to parse, TryParse writes Guid.Empty into the field, and the event
            // still fires.
            Guid.TryParse(clickedSection.SectionId, out _selectedSectionId);
            SectionSelected?.Invoke(this, EventArgs.Empty);
        }
    }
}
