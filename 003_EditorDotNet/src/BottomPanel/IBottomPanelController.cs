namespace BottomPanel
{
    public interface IBottomPanelController : Panels.IPanelController
    {
        #region Commands
        /// <summary>
        /// Next button clicked
        /// </summary>
        void OnNextPage();

        /// <summary>
        /// Previous button clicked
        /// </summary>
        void OnPrevPage();

        /// <summary>
        /// Delete button clicked
        /// </summary>
        void OnDeletePage();

        /// <summary>
        /// Numeric textbox has changed
        /// </summary>
        void GoToPage(int pageNum);
        #endregion

        #region Properties
        /// <summary>
        /// Declared as methods despite the region name; each pairs with the page command above for
        /// the same action (next, previous, delete).
        /// </summary>
        bool NextPageEnabled();
        bool PrevPageEnabled();
        bool DeletePageEnabled();
        #endregion

        #region Help methods
        void HelpLibrary();
        void HelpVideoEditing();
        #endregion
    }
}
