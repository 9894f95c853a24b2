/*
 * Keeps a project's device filter settings: a list of user and default device categories (the
 * inherited m_categories) plus eight built-in filters keyed by BuiltInFilterType, each with a
 * regex and per-BOM-field regexes. An instance is built from serialized settings, where stored
 * data is imported and older options are moved into the built-in filters, or from defaults through
 * CreateDefaults and ResetAllCategories. SetProjectSpecificCategories then fills the built-in
 * filters with categories whose predicates ask an IQueryDeviceController how to classify each
 * device. The user categories and built-in filters are written back out separately, and Clone and
 * DeepEquals work through both parts.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.Controls.Selectors.UI;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon
{
    using Categories;
    using QueryProject;
    using Properties;

    /// <summary>
    /// The filters available in applications for a specific project
    /// This class must be deep-copyable
    /// </summary>
    public class DeviceFiltersCollection : FiltersCollectionBase<DeviceCategory>, IDeepEquatable<DeviceFiltersCollection>
    {
        /// <summary>
        /// Starts with all eight filter types present; only the Unfitted filter gets BOM regexes
        /// here, and no filter regex is set. The parameterless constructor stops at this state,
        /// while CreateDefaults and the serialized-data constructor go on to set default regexes.
        /// </summary>
        private Dictionary<BuiltInFilterType, BuiltInFilter> m_builtInFilters = CreateDefaultBuiltInFilters();

        /// <summary>
        /// ResetAllCategories turns these three entries into categories in this order; "*" makes
        /// the last one match every component.
        /// </summary>
        private List<(string categoryDisplayName, string simplePattern)> m_defaultCategories = new List<(string, string)>()
        {
            ("Suggested Connectors", Resources.SimplePattern_Selector_Connectors),
            ("Suggested Devices", Resources.SimplePattern_Selector_Devices),
            ("All Components", "*")
        };

        protected override List<(string categoryDisplayName, string simplePattern)> DefaultCategories => m_defaultCategories;

        public IEnumerable<DeviceCategory> DeviceCategories => m_categories;

        /// <summary>
        /// Built-in categories come first, then the user categories.
        /// </summary>
        public override IEnumerable<DeviceCategory> AllCategories => BuiltInCategories.Concat(m_categories);

        public IReadOnlyDictionary<BuiltInFilterType, BuiltInFilter> BuiltInFilters => m_builtInFilters;

        /// <summary>
        /// Flattens the categories held by every built-in filter, which
        /// SetProjectSpecificCategories and SetResistorPackBuiltInCategories add after clearing;
        /// the result follows the dictionary's enumeration order.
        /// </summary>
        public IEnumerable<DeviceCategory> BuiltInCategories => BuiltInFilters.Values.SelectMany(f => f.Categories);

        public DeviceFiltersCollection()
        {

        }

        /// <param name="serializedData">
        /// If not null this data will be used to create the categories
        /// that will be filtered on by the selected device view
        /// </param>
        public DeviceFiltersCollection(SerializableFilters serializedData) : this()
        {
            // Default regexes are set before the import so that any filter type missing from the
            // stored data still ends up with its default; a stored filter replaces the whole
            // entry. With null data the import returns at once, leaving default regexes and no
            // imported categories.
            SetBuiltInDefaultRegexes();
            ImportSerializedData(serializedData);
            // Must follow the import, since the stale capacitor category can only come from stored
            // categories.
            RemoveOldCapacitorFilters();
        }

        /// <summary>
        /// Will reset all categories to their defaults - including built-in ones
        /// </summary>
        public static DeviceFiltersCollection CreateDefaults()
        {
            var defaults = new DeviceFiltersCollection();
            // Fills the three default categories, rebuilds the built-in filters and applies
            // default regexes and Unfitted BOM regexes.
            defaults.ResetAllCategories();
            return defaults;
        }

        public SerializableList<SerializableCategory> GetSerializableDeviceCategories()
        {
            // Only the user and default categories are written here; the built-in filters go
            // through GetSerializableBuiltInCategories, and the categories they hold are rebuilt
            // from the controller.
            var serializableCategories = new SerializableList<SerializableCategory>(DeviceCategories.Select(cat => cat.GetSerializable()));
            return serializableCategories;
        }

        public SerializableList<SerializableBuiltInFilter> GetSerializableBuiltInCategories()
        {
            var serializableBuiltIn = new SerializableList<SerializableBuiltInFilter>(BuiltInFilters.Values.Select(f => f.ToSerializable()));
            return serializableBuiltIn;
        }

        //
        // Reset
        //


        public override void ResetAllCategories()
        {
            // A new list is assigned rather than the old one cleared, so a sequence taken earlier
            // from DeviceCategories keeps enumerating the old categories.
            m_categories = new List<DeviceCategory>();

            foreach (var defaultFilter in DefaultCategories)
            {
                var displayName = defaultFilter.categoryDisplayName;
                var pattern = defaultFilter.simplePattern;

                m_categories.Add(new DeviceCategory(displayName, null)
                {
                    SimplePattern = pattern
                });
            }

            // Fresh filters drop any categories and stored BOM regexes; the two calls after it
            // must run in this order on the new dictionary, which always holds the Unfitted key
            // that SetDefaultBomFilters indexes.
            m_builtInFilters = CreateDefaultBuiltInFilters();
            SetBuiltInDefaultRegexes();
            SetDefaultBomFilters();
        }

        private void SetBuiltInDefaultRegexes()
        {
            foreach (var filter in m_builtInFilters.Values)
            {
                // The default comes from the filter type itself, so every entry, including ones
                // restored from stored data before this runs, is overwritten.
                filter.RegExp = filter.Type.GetDefaultRegex();
            }
        }

        /// <summary>
        /// Call after reset/creating defaults
        /// </summary>
        private void SetDefaultBomFilters()
        {
            // Sets the same three patterns that CreateDefaultBuiltInFilters gives; BOM entries for
            // other fields on the Unfitted filter are left in place.
            m_builtInFilters[BuiltInFilterType.Unfitted].BomRegexFilters[BomField.Value] = new BomFieldRegex(BomField.Value, "^[^0-9]?N(F|M|P|I|S)|^Not");
            m_builtInFilters[BuiltInFilterType.Unfitted].BomRegexFilters[BomField.Description] = new BomFieldRegex(BomField.Description, "^[^0-9]?N(F|M|P|I|S)|^Unused|^None|Do\\sNot\\sUse");
            m_builtInFilters[BuiltInFilterType.Unfitted].BomRegexFilters[BomField.Unfitted] = new BomFieldRegex(BomField.Unfitted, "^NF|[^0-9]NF|DN[ISP]|Not|True|Open|Unused|Omit");
        }

        public void RemoveOldCapacitorFilters()
        {
            // Both the name and the exact pattern must match, so a category the user renamed or
            // whose pattern was edited is kept.
            m_categories.RemoveAll(dd => dd.DisplayName == "Suggested Capacitors" && dd.SimplePattern == "C#");
        }

        public void ResetSelectedBuiltInFilter(BuiltInFilter filter)
        {
            // The replacement is built from the type alone, so categories and BOM regexes on the
            // old filter are dropped, and the object passed in is no longer part of this
            // collection once the dictionary entry is replaced.
            var resettedFilter = new BuiltInFilter(filter.Type)
            {
                RegExp = filter.Type.GetDefaultRegex()
            };

            m_builtInFilters[filter.Type] = resettedFilter;

            // Only the Unfitted type has default BOM regexes, so only it gets them back.
            if (filter.Type == BuiltInFilterType.Unfitted)
            {
                SetDefaultBomFilters();
            }
        }

        /// <summary>
        /// Project specific builtin categories: capacitors, fuses, ferrites, resistors
        /// </summary>
        internal void SetProjectSpecificCategories(IQueryDeviceController controller)
        {
            // Clearing first lets this run more than once without stacking duplicate categories;
            // the resistor-pack step then adds its categories with an empty file list.
            BuiltInFilters.Values.ForEach(f => f.ClearCategories());
            SetCapacitorCategories(controller);
            SetResistorCategories(controller);
            SetResistorPackBuiltInCategories(controller, Enumerable.Empty<string>());
            SetAdditionalBuiltInCategories(controller);
        }

        public override IFiltersCollection<DeviceCategory> Clone()
        {
            // The new instance starts with all eight filter keys from its field initializer, and
            // each is overwritten with a clone of this instance's filter, so no default regex step
            // is needed.
            DeviceFiltersCollection deviceFilters = new DeviceFiltersCollection();

            foreach (DeviceCategory category in m_categories)
            {
                deviceFilters.AddCategory(category.Clone());
            }

            foreach (var builtInFilter in m_builtInFilters)
            {
                deviceFilters.m_builtInFilters[builtInFilter.Key] = builtInFilter.Value.Clone();
            }

            return deviceFilters;
        }

        public bool HasBomRegexFilterForField(BomField field)
        {
            // Checks the user categories and the built-in filters' own BOM regexes, not the
            // categories held inside the built-in filters.
            return DeviceCategories.Any(dc => dc.BomRegexFilters.Any(brf => brf.Key == field))
                || BuiltInFilters.Any(bif => bif.Value.BomRegexFilters.Any(brf => brf.Key == field));
        }

        public void RemoveAllBomRegexFiltersWithField(BomField field)
        {
            foreach (var category in DeviceCategories)
            {
                // Removes the field from every user category and, through RemoveBomFieldRegex,
                // from every built-in filter.
                category.BomRegexFilters.Remove(field);
            }

            foreach (var builtInFilter in BuiltInFilters)
            {
                builtInFilter.Value.RemoveBomFieldRegex(field);
            }
        }

        public bool DeepEquals(DeviceFiltersCollection other)
        {
            if (other == null)
                return false;

            // The count checks are cheap exits before the set comparison and the per-key filter
            // comparison.
            if (DeviceCategories.Count() != other.DeviceCategories.Count() || BuiltInFilters.Count != other.BuiltInFilters.Count)
                return false;

            if (!DeviceCategories.IsSameSet(DeepEqualityComparer<Category<DeviceDescriptor>>.Default, other.DeviceCategories))
                return false;


            // Filters are matched by key, so dictionary order does not matter; a key present here
            // but missing in the other collection gives false.
            foreach (var filter in BuiltInFilters)
            {
                if (other.BuiltInFilters.TryGetValue(filter.Key, out var otherFilter))
                {
                    if (!filter.Value.DeepEquals(otherFilter))
                        return false;
                }
                else
                    return false;
            }

            return true;

        }

        public override int GetHashCode()
        {
            // Combines the hash of each category from AllCategories in enumeration order, so the
            // same categories in another order give another hash.
            System.HashCode hash = new System.HashCode();

            foreach (var cat in AllCategories)
            {
                hash.Add(cat);
            }

            return hash.ToHashCode();
        }
        #region Serialization
        //
        // Serialization
        //
        private void ImportSerializedData(SerializableFilters settings)
        {
            if (settings == null)
                return;
            // Stored categories are appended to whatever the list already holds.
            m_categories.AddRange(settings.DeviceCategories.Select(cat => new DeviceCategory(cat)));

            foreach (var builtInFilter in settings.BuiltInFilters)
            {
                // A stored filter replaces the whole entry for its type, including the default
                // regex set by the constructor.
                m_builtInFilters[builtInFilter.Type] = new BuiltInFilter(builtInFilter);
            }

            // YES - we continue to support the old config/filter options for resistors

            if (settings.RegistorRegEx != null)
                m_builtInFilters[BuiltInFilterType.Resistor].RegExp = settings.RegistorRegEx;

            // These older resistor settings run after the stored filters, so when present they
            // override the Description and Value BOM regexes the stored Resistor filter brought.
            if (settings.ResistorBomDescRegex != null)
            {
                var bomFieldRegex = new BomFieldRegex(BomField.Description, settings.ResistorBomDescRegex);
                m_builtInFilters[BuiltInFilterType.Resistor].BomRegexFilters[BomField.Description] = bomFieldRegex;
            }

            if (settings.ResistorBomValueRegex != null)
            {
                var bomFieldRegex = new BomFieldRegex(BomField.Value, settings.ResistorBomValueRegex);
                m_builtInFilters[BuiltInFilterType.Resistor].BomRegexFilters[BomField.Value] = bomFieldRegex;
            }

            if (settings.CapacitorRegEx != null)
                m_builtInFilters[BuiltInFilterType.Capacitor].RegExp = settings.CapacitorRegEx;

            // Older settings stored the connector pattern as "CON#,CN#,J#"; such a category is
            // moved to the current resource pattern. A user-edited pattern is left alone. Only the
            // first category with this display name is checked and updated.
            if (settings.DeviceCategories.FirstOrDefault(dc => dc.DisplayName == "Suggested Connectors")?.SimplePattern == "CON#,CN#,J#")
            {
                // First is used because the FirstOrDefault check above already found this name
                // among the imported categories.
                m_categories.First(dc => dc.DisplayName == "Suggested Connectors").SimplePattern = Resources.SimplePattern_Selector_Connectors;
            }
            // Temporary backwards compat for diodes
            SetCategoryRegexToBuiltInFilter("Suggested Diodes", BuiltInFilterType.Diode);
            // Temporary backwards compat for resistor packs
            SetCategoryRegexToBuiltInFilter("Suggested Resistor Packs", BuiltInFilterType.ResistorPacks);

            // Temporary backwards compat for unfitted devices
            SetCategoryRegexToBuiltInFilter("Suggested Unfitted Devices", BuiltInFilterType.Unfitted);
        }

        /// <summary>
        /// Moves an older category into a built-in filter: its regex replaces the filter's regex,
        /// each of its BOM regexes is written over the entry with the same field while other fields
        /// are kept, and the category is then removed. Only the first category with the name is
        /// moved. For example, a stored "Suggested Diodes" category with a Description BOM regex
        /// leaves the Diode filter with that regex and that Description entry, and the category is
        /// gone.
        /// </summary>
        private void SetCategoryRegexToBuiltInFilter(string oldDisplayName, BuiltInFilterType newFilter)
        {
            var filter = m_categories.Find(x => x.DisplayName == oldDisplayName);

            if (filter != null)
            {
                var regex = filter.RegExp;
                m_builtInFilters[newFilter].RegExp = regex;

                foreach (var bomFilter in filter.BomRegexFilters)
                {
                    m_builtInFilters[newFilter].BomRegexFilters[bomFilter.Key] = bomFilter.Value;
                }

                m_categories.Remove(filter);
            }
        }
        #endregion
        #region Default built in filters
        //
        // Default Categories
        //




        /// <summary>
        /// Below categories contain optional filters to allow parts of the ee support 
        /// to function with the xj4 ee - should only be included when ran with xj4 projects
        /// </summary>        
        private void SetCapacitorCategories(IQueryDeviceController controller)
        {
            // Each category takes the capacitor filter's regex as it stands at this call, plus a
            // controller predicate; only the coupling category is given a file name.
            var builtInFilter = m_builtInFilters[BuiltInFilterType.Capacitor];

            builtInFilter.AddCategories(new FilteredDeviceCategory(Resources.Filter_SuggestedCouplingCapacitors, builtInFilter.RegExp, d => controller.IsDeviceCouplingCapacitor(d), "AC Coupling Capacitor.pdd"),
                                        new FilteredDeviceCategory(Resources.Filter_SugestedIgnoreCapacitors, builtInFilter.RegExp, d => controller.DoesDeviceLookLikeIgnoreCapacitor(d)),
                                        new FilteredDeviceCategory(Resources.Filter_SuggestedOtherCapacitors, builtInFilter.RegExp, d => controller.IsDeviceIndeterminateCapacitor(d)));
        }

        private void SetResistorCategories(IQueryDeviceController controller)
        {
            var resistorFilter = m_builtInFilters[BuiltInFilterType.Resistor];

            // The regex passed as an argument is read now, while the lambdas for pull and
            // indeterminate resistors read resistorFilter.RegExp each time they run; the "other"
            // category gets all four file names used by the specific ones.
            resistorFilter.AddCategories(new FilteredDeviceCategory(Resources.Filter_SuggestedPullResistors, resistorFilter.RegExp, d => controller.IsDevicePullResistor(d, resistorFilter.RegExp),
                                                                    d => controller.GetResistanceValue(d), "pull-resistor.pdd"),
                                        new FilteredDeviceCategory(Resources.Filter_SuggestedSeriesResistors, resistorFilter.RegExp, d => controller.IsDeviceSeriesResistor(d), d => controller.GetResistanceValue(d),
                                                                        "resistor.pdd"),
                                        new FilteredDeviceCategory(Resources.Filter_SuggestedBiasTermResistors, resistorFilter.RegExp, d => controller.IsDeviceBiasTermResistor(d), d => controller.GetResistanceValue(d),
                                                                    "Bias Term Resistor.pdd"),
                                        new FilteredDeviceCategory(Resources.Filter_SuggestedDiffTermResistors, resistorFilter.RegExp, d => controller.IsDeviceDiffTermResistor(d), d => controller.GetResistanceValue(d),
                                                                    "Diff Term Resistor.pdd"),
                                        new FilteredDeviceCategory(Resources.Filter_SuggestedOtherResistors, resistorFilter.RegExp, d => controller.IsDeviceIndeterminateResistor(d, resistorFilter.RegExp), d => controller.GetResistanceValue(d),
                                        "pull-resistor.pdd", "resistor.pdd", "Bias Term Resistor.pdd",
                                                                    "Diff Term Resistor.pdd"));
        }

        /// <summary>
        /// Better to keep all filters construction within this class really
        /// Only usage outside of this class is in Loading Paths
        /// </summary>
        public void SetResistorPackBuiltInCategories(IQueryDeviceController controller, IEnumerable<string> ResistorPackFiles)
        {
            // A null file list counts as empty. Files are sorted by substring, e.g. "Pull Resistor
            // Pack X.pdd" goes to the pull list, and every file also goes to the list for the
            // "other" category.
            var resPackList = ResistorPackFiles?.ToList() ?? new List<string>();

            var pullList = resPackList.Where(fn => fn.Contains("Pull Resistor Pack")).ToList();
            var biasList = resPackList.Where(fn => fn.Contains("Bias Term Resistor Pack")).ToList();
            var pinList = resPackList.Where(fn => fn.Contains("Pin Resistor Pack")).ToList();
            var builtInFilter = m_builtInFilters[BuiltInFilterType.ResistorPacks];
            // Clears only the resistor-pack filter, since this is also called on its own with a
            // real file list.
            builtInFilter.ClearCategories();
            builtInFilter.AddCategories(new FilteredDeviceCategory(Resources.Filter_SuggestedPullResistorPacks, builtInFilter.RegExp, d => controller.IsDevicePullResistorPack(d), d => controller.GetResistanceValue(d), pullList),
                                        new FilteredDeviceCategory(Resources.Filter_SuggestedBiasTermResistorPacks, builtInFilter.RegExp, d => controller.IsDeviceBiasTermResistorPack(d), d => controller.GetResistanceValue(d), biasList),
                                        new FilteredDeviceCategory(Resources.Filter_SuggestedSeriesResistorPacks, builtInFilter.RegExp, d => controller.IsDeviceSeriesResistorPack(d), d => controller.GetResistanceValue(d), pinList),
                                        new FilteredDeviceCategory(Resources.Filter_SuggestedOtherResistorPacks, builtInFilter.RegExp, d => controller.IsDeviceIndeterminateResistorPack(d), d => controller.GetResistanceValue(d), resPackList));
        }

        private void SetAdditionalBuiltInCategories(IQueryDeviceController controller)
        {
            var ferriteBuiltInFilter = m_builtInFilters[BuiltInFilterType.Ferrite];
            // Ferrites, fuses and inductors are limited to two-pin devices, while diodes below
            // take two or three pins.
            ferriteBuiltInFilter.AddCategory(new FilteredDeviceCategory(Resources.Filter_SuggestedFerriteBeads, ferriteBuiltInFilter.RegExp, d => controller.GetDevicePinCount(d) == 2, "Ferrite Bead.pdd"));

            var fuseBuiltInFilter = m_builtInFilters[BuiltInFilterType.Fuse];
            fuseBuiltInFilter.AddCategory(new FilteredDeviceCategory(Resources.Filter_SuggestedFuses, fuseBuiltInFilter.RegExp, d => controller.GetDevicePinCount(d) == 2, "Fuse.pdd"));

            var inductorBuiltInFilter = m_builtInFilters[BuiltInFilterType.Inductor];
            inductorBuiltInFilter.AddCategory(new FilteredDeviceCategory(Resources.Filter_SuggestedInductors, inductorBuiltInFilter.RegExp, d => controller.GetDevicePinCount(d) == 2, "Inductor.pdd"));

            var diodeBuiltInFilter = m_builtInFilters[BuiltInFilterType.Diode];
            diodeBuiltInFilter.AddCategory(new FilteredDeviceCategory(Resources.Filter_SuggestedDiodes, diodeBuiltInFilter.RegExp, d => controller.GetDevicePinCount(d) == 2 || controller.GetDevicePinCount(d) == 3));
            

            var unfittedBuiltInFilter = m_builtInFilters[BuiltInFilterType.Unfitted];
            // ToList takes the Unfitted BOM regexes present at this call, so entries added or
            // removed later do not reach this category.
            unfittedBuiltInFilter.AddCategory(new UnfittedDeviceCategory(Resources.Filter_SuggestedUnfittedDevices, unfittedBuiltInFilter.RegExp, unfittedBuiltInFilter.BomRegexFilters.Select(brf => brf.Value).ToList()));
        }

        private static Dictionary<BuiltInFilterType, BuiltInFilter> CreateDefaultBuiltInFilters()
        {
            // Covers every BuiltInFilterType the rest of the class indexes directly; only Unfitted
            // gets BOM regexes, the same ones SetDefaultBomFilters writes.
            return new Dictionary<BuiltInFilterType, BuiltInFilter>()
            {
                { BuiltInFilterType.Resistor, new BuiltInFilter(BuiltInFilterType.Resistor) },
                { BuiltInFilterType.ResistorPacks, new BuiltInFilter(BuiltInFilterType.ResistorPacks) },
                { BuiltInFilterType.Capacitor, new BuiltInFilter(BuiltInFilterType.Capacitor) },
                { BuiltInFilterType.Ferrite, new BuiltInFilter(BuiltInFilterType.Ferrite) },
                { BuiltInFilterType.Fuse, new BuiltInFilter(BuiltInFilterType.Fuse) },
                { BuiltInFilterType.Inductor, new BuiltInFilter(BuiltInFilterType.Inductor) },
                { BuiltInFilterType.Diode, new BuiltInFilter(BuiltInFilterType.Diode) },

                {BuiltInFilterType.Unfitted, new BuiltInFilter(BuiltInFilterType.Unfitted)
                    {
                        BomRegexFilters = new SerializableDictionary<BomField, BomFieldRegex>()
                        {
                            {BomField.Description, new BomFieldRegex(BomField.Description, "^[^0-9]?N(F|M|P|I|S)|^Unused|^None|Do\\sNot\\sUse")},
                            {BomField.Value, new BomFieldRegex(BomField.Value, "^[^0-9]?N(F|M|P|I|S)|^Not") },
                            { BomField.Unfitted, new BomFieldRegex(BomField.Unfitted, "^NF|[^0-9]NF|DN[ISP]|Not|True|Open|Unused|Omit")}
                        }
                    }
                }
            };
        }
        #endregion
    }
}
