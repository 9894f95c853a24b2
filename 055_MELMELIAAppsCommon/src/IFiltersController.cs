/*
 * Generic filter categories that can be edited and cloned, plus a controller that hands out
 * editable copies and accepts new filters through UpdateFilters; FiltersChanged reports changes
 * and Reload refreshes them.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.AppsCommon
{
    public interface IFiltersCollection<T>
    {
        IEnumerable<T> AllCategories { get; }

        void AddCategory(T newCategory);

        void RemoveCategory(T catToRemove);

        void ResetAllCategories();

        void ResetCategory(T category);

        IFiltersCollection<T> Clone();
    }

    public interface IFiltersController<T>
    {
        IFiltersCollection<T> CurrentEditableCopy { get; }

        IFiltersCollection<T> GetEditableCopy();

        void ClearCurrentEditableCopy();

        void UpdateFilters(IFiltersCollection<T> newFilters);

        void Reload();

        event EventHandler FiltersChanged;
    }
}
