/*
 * Sorts display categories in three steps: those that can't be edited come first, then built-in
 * ones, then by DisplayName using string.CompareTo. For example, "All Nets" (not editable) sorts
 * before "Alpha" (editable). A single shared instance is created on first use.
 */
using System.Collections.Generic;

namespace MELMELIA.Controls.Selectors
{
    public class DisplayCategoryComparer : IComparer<IDisplayCategory>
    {
        private static DisplayCategoryComparer m_instance;

        public static DisplayCategoryComparer Instance => m_instance ??= new DisplayCategoryComparer();

        private DisplayCategoryComparer()
        {
        }

        public int Compare(IDisplayCategory category1, IDisplayCategory category2)
        {
            if (!category1.CanBeEdited && category2.CanBeEdited)
            {
                return -1;
            }
            else if (!category2.CanBeEdited && category1.CanBeEdited)
            {
                return 1;
            }

            if (category1.IsBuiltIn && !category2.IsBuiltIn)
            {
                return -1;
            }
            else if (category2.IsBuiltIn && !category1.IsBuiltIn)
            {
                return 1;
            }

            return category1.DisplayName.CompareTo(category2.DisplayName);
        }
    }
}
