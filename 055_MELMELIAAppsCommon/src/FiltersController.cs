using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.Controls.Selectors;
using MELMELIA.Settings;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Keeps the device and net filters of the settings folder; a derived controller exposes one
    /// kind of them as <see cref="Filters"/>.
    /// </summary>
    public abstract class FiltersController<T> : IFiltersController<T>
        where T : IDisplayCategory
    {
        private readonly ISettingsFile<SerializableFilters> m_settingsFile;

        protected FiltersCollection m_allFilters;

        protected FiltersController(ISettingsStoreFolder settingsFolder)
        {
            m_settingsFile = settingsFolder.OpenFile<SerializableFilters>(SettingsFile.Filters);
            m_allFilters = LoadFilters();
        }

        public abstract IFiltersCollection<T> Filters { get; set; }

        public IFiltersCollection<T> CurrentEditableCopy { get; private set; }

        public event EventHandler FiltersChanged;

        public IFiltersCollection<T> GetEditableCopy()
        {
            CurrentEditableCopy = Filters.Clone();
            return CurrentEditableCopy;
        }

        public void ClearCurrentEditableCopy()
        {
            CurrentEditableCopy = null;
        }

        public abstract void UpdateFilters(IFiltersCollection<T> newFilters);

        /// <summary>Reads the filters from the settings file again.</summary>
        public virtual void Reload()
        {
            m_allFilters = LoadFilters();
            UpdateFiltersCollections();
            FiltersChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Takes this controller's filters from <see cref="m_allFilters"/>.</summary>
        public abstract void UpdateFiltersCollections();

        /// <summary>
        /// Throws when a category has no name or shares its name with another, as categories are
        /// found by name.
        /// </summary>
        protected void ValidateFilters(IFiltersCollection<T> newFilters)
        {
            var names = new HashSet<string>();
            foreach (T category in newFilters.AllCategories)
            {
                if (string.IsNullOrWhiteSpace(category.DisplayName))
                {
                    throw new ArgumentException("A filter category has no name.", nameof(newFilters));
                }
                if (!names.Add(category.DisplayName))
                {
                    throw new ArgumentException($"The filter category name '{category.DisplayName}' is used more than once.", nameof(newFilters));
                }
            }
        }

        /// <summary>Saves the filters of both kinds and makes them the current ones.</summary>
        protected void UpdateCombinedFilters(FiltersCollection newFilters)
        {
            m_settingsFile.Save(newFilters.GetSerializable());
            m_allFilters = newFilters;
            UpdateFiltersCollections();
            FiltersChanged?.Invoke(this, EventArgs.Empty);
        }

        private FiltersCollection LoadFilters()
        {
            SerializableFilters data = m_settingsFile.Load();
            return data == null ? FiltersCollection.CreateDefault() : new FiltersCollection(data);
        }
    }
}
