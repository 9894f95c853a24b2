using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.Controls.Selectors;
using MELMELIA.DI;
using MELMELIA.NetClasses;
using NetCategory = MELMELIA.AppsCommon.Categories.NetCategory;
using MELMELIA.Settings;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// The net filters of the settings folder (power, ground, termination reference and all nets, and
    /// the user's own), kept as <see cref="DeviceFiltersController"/> keeps the device filters.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.GlobalScope),
     SettingsFolderId(FolderId.AppsCommon)]
    public class NetFiltersController : FiltersController<NetCategory>
    {
        protected NetFiltersCollection m_filters;

        public NetFiltersController(ISettingsStoreFolder settingsFolder)
            : base(settingsFolder)
        {
            Filters = m_allFilters.Nets;
        }

        public IEnumerable<Category<NetDescriptor>> GetNetCategories() => m_filters.Categories;

        public override void UpdateFilters(IFiltersCollection<NetCategory> newNetFilters)
        {
            if (m_filters.DeepEquals(newNetFilters as NetFiltersCollection))
                return;

            ValidateFilters(newNetFilters);

            FiltersCollection newFilters = m_allFilters.Clone();
            newFilters.Nets = newNetFilters as NetFiltersCollection;

            UpdateCombinedFilters(newFilters);

            ClearCurrentEditableCopy();
        }

        public override void UpdateFiltersCollections()
        {
            Filters = m_allFilters.Nets;
        }

        public override IFiltersCollection<NetCategory> Filters
        {
            get => m_filters;
            set => m_filters = value as NetFiltersCollection;
        }
    }
}
