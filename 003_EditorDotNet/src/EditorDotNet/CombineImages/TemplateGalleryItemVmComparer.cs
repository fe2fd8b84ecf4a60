using System;
using System.Collections.Generic;
using EditorDotNet.CombineImages.ViewModels;

namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// Class that compares two TemplateGalleryItemVm objects for resorting collections
    /// that use a specific category ordering.
    /// </summary>
    public class TemplateGalleryItemVmComparer : Comparer<TemplateGalleryItemVm>
    {
        private readonly string _categorySubFilter;

        /// <summary>
        /// Initializes the comparer.
        /// </summary>
        /// <param name="categorySubFilter"> The category that will be placed last.</param>
        public TemplateGalleryItemVmComparer(string categorySubFilter)
        {
            _categorySubFilter = categorySubFilter;
        }

        /// <summary>
        /// The implementation of the compare method. This method sorts
        /// by name, placing the templates in the _categorySubFilter last.
        /// </summary>
        public override int Compare(TemplateGalleryItemVm x, TemplateGalleryItemVm y)
        {
            if (x == null || y == null)
            {
                return 0;
            }

            if (string.IsNullOrEmpty(_categorySubFilter) || x.Category == y.Category)
            {
                return string.Compare(x.Title, y.Title, StringComparison.CurrentCultureIgnoreCase);
            }
            if (string.Equals(x.Category, _categorySubFilter))
            {
                return 1;
            }
            if (string.Equals(y.Category, _categorySubFilter))
            {
                return -1;
            }

            return string.Compare(x.Title, y.Title, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
