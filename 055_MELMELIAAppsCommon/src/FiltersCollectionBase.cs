using System.Collections.Generic;
using System.Linq;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// The user categories of one kind of filter, with the defaults they are reset to.
    /// </summary>
    public abstract class FiltersCollectionBase<T> : IFiltersCollection<T>
        where T : IDisplayCategory
    {
        protected List<T> m_categories = new List<T>();

        /// <summary>Display name and simple pattern of each default category.</summary>
        protected abstract List<(string categoryDisplayName, string simplePattern)> DefaultCategories { get; }

        public abstract IEnumerable<T> AllCategories { get; }

        public void AddCategory(T newCategory)
        {
            m_categories.Add(newCategory);
        }

        public void RemoveCategory(T catToRemove)
        {
            m_categories.Remove(catToRemove);
        }

        public abstract void ResetAllCategories();

        /// <summary>
        /// Gives a default category its default pattern back; other categories have no default
        /// and stay as they are.
        /// </summary>
        public void ResetCategory(T category)
        {
            var defaults = DefaultCategories.Where(d => d.categoryDisplayName == category.DisplayName).ToList();
            if (defaults.Count != 0)
            {
                category.SimplePattern = defaults[0].simplePattern;
            }
        }

        public abstract IFiltersCollection<T> Clone();
    }
}
