using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.Settings;
using Xunit;

namespace MelUi.Tests
{
    public class AppsCommonCategoriesTests
    {
        private sealed class BomQuery : IDeviceSelectorQueryService
        {
            private readonly Dictionary<string, string> m_values;

            public BomQuery(Dictionary<string, string> values)
            {
                m_values = values;
            }

            public IEnumerable<DeviceDescriptor> DevicesInCircuit => new DeviceDescriptor[0];
            public IEnumerable<DeviceDescriptor> DevicesOnExternalHardware => new DeviceDescriptor[0];
            public IEnumerable<Category<DeviceDescriptor>> DefaultCategories => new Category<DeviceDescriptor>[0];
            public IEnumerable<string> AllBoardNames => new string[0];
            public IEnumerable<string> ExternalBoardNames => new string[0];
            public string GetDeviceBomFieldData(DeviceDescriptor device, BomField field) => m_values[device.Reference];
            public bool IsDeviceUnfitted(DeviceDescriptor device) => false;
        }

        /// <summary>
        /// A device category (055) with a parts-list regex takes a device whose reference matches and one of whose
        /// comma-separated parts-list values matches; a matching reference alone is not enough.
        /// </summary>
        [Fact]
        public void DeviceCategoryNeedsReferenceAndOneCommaSeparatedBomValueToMatch()
        {
            var category = new DeviceCategory("Unfitted", "^R[0-9]+", new[] { new BomFieldRegex(BomField.Value, "^NF$") });
            var query = new BomQuery(new Dictionary<string, string> { ["R1"] = "10k, NF", ["R2"] = "10k", ["C1"] = "NF" });

            Assert.True(category.ElementInCategory(query, new DeviceDescriptor("Board", "R1")));
            Assert.False(category.ElementInCategory(query, new DeviceDescriptor("Board", "R2")));
            Assert.False(category.ElementInCategory(query, new DeviceDescriptor("Board", "C1")));
        }

        private sealed class SavedFilters : ISettingsStoreFolder, ISettingsFile<SerializableFilters>
        {
            private readonly SerializableFilters m_saved;

            public SavedFilters(SerializableFilters saved)
            {
                m_saved = saved;
            }

            public ISettingsFile<T> OpenFile<T>(SettingsFileId fileId) => (ISettingsFile<T>)(object)this;
            public SerializableFilters Load() => m_saved;
            public void Save(SerializableFilters value) { }
        }

        /// <summary>
        /// The device filters controller (055), on saved filters, suggests a device as unfitted from any matching BOM
        /// value under AnyAttribute, but the fitted-status field only counts under Attribute.
        /// </summary>
        [Fact]
        public void UnfittedBomMatchTakesFittedStatusOnlyUnderAttribute()
        {
            var unfitted = new SerializableBuiltInFilter { Type = BuiltInFilterType.Unfitted, Regex = "^R", BomValueRegex = "^NF" };
            unfitted.BomRegexFilters[BomField.Unfitted] = new BomFieldRegex(BomField.Unfitted, "Omit");
            var saved = new SerializableFilters();
            saved.BuiltInFilters.Add(unfitted);
            var filters = new DeviceFiltersController(null, new Lazy<IDeviceSelectorQueryService>(() => null), new SavedFilters(saved));
            var valueNf = new[] { new BomFieldData(BomField.Value, "NF") };
            var statusOmit = new[] { new BomFieldData(BomField.Unfitted, "Omit") };

            Assert.True(filters.DoesBomDataMatchUnfittedDevice("R1", valueNf, SuggestUnfittedMethod.AnyAttribute));
            Assert.False(filters.DoesBomDataMatchUnfittedDevice("R1", statusOmit, SuggestUnfittedMethod.AnyAttribute));
            Assert.True(filters.DoesBomDataMatchUnfittedDevice("R1", statusOmit, SuggestUnfittedMethod.Attribute));
        }

        /// <summary>
        /// Saved filters holding two "Suggested Connectors" categories still load (055), and the first, in the
        /// pattern of App v3.2, gets the current connector pattern.
        /// </summary>
        [Fact]
        public void SavedFiltersWithTwoConnectorCategoriesLoad()
        {
            var saved = new SerializableFilters();
            saved.DeviceCategories.Add(new SerializableCategory { DisplayName = "Suggested Connectors", RegExp = "^CON", SimplePattern = "CON#,CN#,J#" });
            saved.DeviceCategories.Add(new SerializableCategory { DisplayName = "Suggested Connectors", RegExp = "^X", SimplePattern = "X#" });

            var filters = new FiltersCollection(saved);

            var connectors = filters.Devices.DeviceCategories.Where(c => c.DisplayName == "Suggested Connectors").ToList();
            Assert.Equal(2, connectors.Count);
            Assert.NotEqual("CON#,CN#,J#", connectors[0].SimplePattern);
            Assert.Equal("X#", connectors[1].SimplePattern);
        }
    }
}
