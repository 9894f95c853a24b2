/*
 * Holds the configurable selectors that classify nets and devices: user-editable net and device
 * categories, plus a fixed set of built-in filters keyed by filter type. Instances come either
 * from CreateDefault, which builds the stock categories, or from serialized settings, which are
 * imported and upgraded from older layouts. SetProjectSpecificCategories must run before
 * BuiltInCategories yields anything: it rebuilds each built-in filter's categories from predicates
 * on an IQueryDeviceController, using each filter's current RegExp. Clone, GetSerializable and
 * DeepEquals all walk the same three collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.AppsCommon
{
    public class Filters : IDeepEquatable<Filters>
    {
        #region private variables
        /// <summary>
        /// Matches text starting with an optional single non-digit and then N followed by F, M, P
        /// or I; for example "NF" and "-NP" match, while "10NF" does not, because "1" is a digit
        /// and "0N" is not at the start.
        /// </summary>
        private const string DefaultUnfittedBomValueAndDescriptionRegex = "^[^0-9]?N(F|M|P|I)";
        /// <summary>
        /// An alternation where only "^NF" is anchored; the other parts match anywhere, so "Not"
        /// matches inside "Notes". "[^0-9]NF" rejects values like "10NF" because the character
        /// before NF is the digit "0".
        /// </summary>
        private const string DefaultUnfittedBomUnfittedRegex = "^NF|[^0-9]NF|DNI|Not|True|OPEN";

        /// <summary>
        /// Has one entry per built-in filter type, seeded by the private constructor; later code
        /// replaces values by key but never adds or removes keys, so lookups by these types do not
        /// fail.
        /// </summary>
        private readonly Dictionary<BuiltInFilterType, BuiltInFilter> m_builtInFilters;

        //selectors in general settings
        private List<NetCategory> m_netCategories;
        private List<DeviceCategory> m_deviceCategories;
        #endregion

        #region "private string constants for default categories. These are for default catagories. Since they can be altered by the user,
        //the ability to reference their value here is important because their value changes"
        private const string m_connectorsString = "Suggested Connectors";
        private const string m_devicesString = "Suggested Devices";
        private const string m_allComponentsString = "All Components";
        private const string m_powerNetsString = "Suggested Power Nets";
        private const string m_groundNetsString = "Suggested Ground Nets";
        private const string m_termRefNetsString = "Suggested Termination Reference Nets";
        private const string m_allNetsString = "All Nets";
        #endregion

        public IEnumerable<NetCategory> NetCategories => m_netCategories;
        public IEnumerable<DeviceCategory> DeviceCategories => m_deviceCategories;

        public IReadOnlyDictionary<BuiltInFilterType, BuiltInFilter> BuiltInFilters => m_builtInFilters;

        /// <summary>
        /// Flattens the categories of all built-in filters; stays empty until
        /// SetProjectSpecificCategories (or SetResistorPackBuiltInCategories) has added categories.
        /// </summary>
        public IEnumerable<DeviceCategory> BuiltInCategories => m_builtInFilters.Values.SelectMany(f => f.Categories);

        /// <summary>
        /// Seeds the eight built-in filters and empty category lists but sets no regexes on them;
        /// callers must follow with ResetCategories or the serialized import path.
        /// </summary>
        private Filters()
        {
            m_builtInFilters = new Dictionary<BuiltInFilterType, BuiltInFilter>
            {
                { BuiltInFilterType.Resistor, new BuiltInFilter(BuiltInFilterType.Resistor) },
                { BuiltInFilterType.ResistorPacks, new BuiltInFilter(BuiltInFilterType.ResistorPacks) },
                { BuiltInFilterType.Capacitor, new BuiltInFilter(BuiltInFilterType.Capacitor) },
                { BuiltInFilterType.Ferrite, new BuiltInFilter(BuiltInFilterType.Ferrite) },
                { BuiltInFilterType.Fuse, new BuiltInFilter(BuiltInFilterType.Fuse) },
                { BuiltInFilterType.Inductor, new BuiltInFilter(BuiltInFilterType.Inductor) },
                { BuiltInFilterType.Diode, new BuiltInFilter(BuiltInFilterType.Diode) },
                {
                    BuiltInFilterType.Unfitted,
                    new BuiltInFilter(BuiltInFilterType.Unfitted)
                    {
                        BomRegexFilters = new SerializableDictionary<BomField, BomFieldRegex>()
                        {
                            { BomField.Description, new BomFieldRegex(BomField.Description, DefaultUnfittedBomValueAndDescriptionRegex) },
                            { BomField.Value, new BomFieldRegex(BomField.Value, DefaultUnfittedBomValueAndDescriptionRegex) },
                            { BomField.Unfitted, new BomFieldRegex(BomField.Unfitted, DefaultUnfittedBomUnfittedRegex) }
                        }
                    }
                }
            };
            m_netCategories = new List<NetCategory>();
            m_deviceCategories = new List<DeviceCategory>();
        }

        /// <summary>
        /// Default regexes are set before the import, so any built-in type absent from the
        /// serialized data keeps its default while serialized entries replace their seeded filter.
        /// </summary>
        public Filters(SerializableFilters serializedData) : this()
        {
            if (serializedData == null)
                throw new ArgumentNullException(nameof(serializedData));
            SetBuiltInDefaultRegexes();
            ImportSerializedData(serializedData);
            // Maintain compatibility with App 8.2.3 type configuration data:
            m_deviceCategories.RemoveAll(dd => dd.DisplayName == "Suggested Capacitors" && dd.SimplePattern == "C#");
        }

        public static Filters CreateDefault()
        {
            var filters = new Filters();
            filters.ResetCategories();
            return filters;
        }

        public void AddNetCategory(NetCategory netCategory)
        {
            m_netCategories.Add(netCategory);
        }
        /// <summary>
        /// Removes only the first category whose DisplayName compares equal (case-sensitive); an
        /// unknown name does nothing.
        /// </summary>
        public void RemoveNetCategory(string categoryName)
        {
            NetCategory netToRemove = m_netCategories.FirstOrDefault(cat => String.Compare(cat.DisplayName, categoryName) == 0);
            if (netToRemove != null)
                m_netCategories.Remove(netToRemove);
        }

        public void AddDeviceCategory(DeviceCategory deviceCategory)
        {
            m_deviceCategories.Add(deviceCategory);
        }
        public void RemoveDeviceCategory(string categoryName)
        {
            DeviceCategory deviceToRemove = m_deviceCategories.FirstOrDefault(cat => String.Compare(cat.DisplayName, categoryName) == 0);
            if (deviceToRemove != null)
                m_deviceCategories.Remove(deviceToRemove);
        }

        /// <summary>
        /// Replaces both lists with fresh instances, discarding user categories, and resets every
        /// built-in regex. Only the three Unfitted BOM fields are restored; other BOM filters on
        /// built-in filters are left in place.
        /// </summary>
        public void ResetCategories()
        {
            m_netCategories = new List<NetCategory>()
            {
                new NetCategory(m_powerNetsString)
                {
                    RegExp = Resources.Regex_Selector_PowerNet
                },
                new NetCategory(m_groundNetsString)
                {
                    RegExp = Resources.Regex_Selector_GroundNet
                },
                new NetCategory(m_termRefNetsString)
                {
                    RegExp = Resources.Regex_Selector_TermRefNet
                },
                new NetCategory(m_allNetsString){SimplePattern = "*"}
            };
            m_deviceCategories = new List<DeviceCategory>()
            {
                new DeviceCategory(m_connectorsString)
                {
                    SimplePattern = Resources.SimplePattern_Selector_Connectors
                },
                new DeviceCategory(m_devicesString)
                {
                    SimplePattern = Resources.SimplePattern_Selector_Devices
                },
                new DeviceCategory(m_allComponentsString){SimplePattern = "*"}
            };
            SetBuiltInDefaultRegexes();
            SetDefaultBomFilters();
        }

        /// <summary>
        /// Overwrites each built-in filter's RegExp with the default for its type, losing any
        /// imported or edited value.
        /// </summary>
        private void SetBuiltInDefaultRegexes()
        {
            foreach (BuiltInFilter filter in m_builtInFilters.Values)
            {
                filter.RegExp = filter.Type.GetDefaultRegex();
            }
        }

        /// <summary>
        /// Assigns by key, so these three fields are overwritten or re-added while any other BOM
        /// fields on the Unfitted filter remain.
        /// </summary>
        private void SetDefaultBomFilters()
        {
            m_builtInFilters[BuiltInFilterType.Unfitted].BomRegexFilters[BomField.Value] = new BomFieldRegex(BomField.Value, DefaultUnfittedBomValueAndDescriptionRegex);
            m_builtInFilters[BuiltInFilterType.Unfitted].BomRegexFilters[BomField.Description] = new BomFieldRegex(BomField.Description, DefaultUnfittedBomValueAndDescriptionRegex);
            m_builtInFilters[BuiltInFilterType.Unfitted].BomRegexFilters[BomField.Unfitted] = new BomFieldRegex(BomField.Unfitted, DefaultUnfittedBomUnfittedRegex);
        }

        /// <summary>
        /// Clears every built-in filter's categories first so repeated calls do not duplicate them.
        /// Resistor packs get an empty file list here; SetResistorPackBuiltInCategories can be
        /// called again later with the real file names, since it clears only its own filter.
        /// </summary>
        internal void SetProjectSpecificCategories(IQueryDeviceController controller)
        {
            m_builtInFilters.Values.ForEach(f => f.ClearCategories());
            
            SetCapacitorCategories(controller);
            SetResistorCategories(controller);
            SetResistorPackBuiltInCategories(controller, Enumerable.Empty<string>());
            SetAdditionalBuiltInCategories(controller);
        }

        public Filters Clone()
        {
            // The private constructor seeds all built-in keys, so every entry below overwrites an
            // existing key rather than adding one.
            var clone = new Filters();
            foreach (NetCategory netCat in m_netCategories)
                clone.AddNetCategory(netCat.Clone());

            foreach (DeviceCategory deviceCat in m_deviceCategories)
                clone.AddDeviceCategory(deviceCat.Clone());

            foreach (var keyvaluePair in m_builtInFilters)
            {
                //Note: we're risking exceptions here - but it does mean getting clone shouldn't return null
                clone.m_builtInFilters[keyvaluePair.Key] = keyvaluePair.Value.Clone();
            }

            return clone;
        }

        /// <summary>
        /// Looks at device categories and built-in filters only; net categories are not checked.
        /// </summary>
        public bool HasBomRegexFilterForField(BomField field)
        {
            return DeviceCategories.Any(dc => dc.BomRegexFilters.Any(brf => brf.Key.Equals(field))) || BuiltInFilters.Any(bif => bif.Value.BomRegexFilters.Any(brf => brf.Key.Equals(field)));
        }

        /// <summary>
        /// Net categories are untouched; device categories remove the key directly, while built-in
        /// filters go through RemoveBomFieldRegex.
        /// </summary>
        public void RemoveAllBomRegexFiltersWithField(BomField field)
        {
            foreach (DeviceCategory deviceCategory in DeviceCategories)
            {
                deviceCategory.BomRegexFilters.Remove(field);
            }

            foreach (KeyValuePair<BuiltInFilterType, BuiltInFilter> keyValuePair in BuiltInFilters)
            {
                keyValuePair.Value.RemoveBomFieldRegex(field);
            }
        }

        /// <summary>
        /// Writes only the three collections; the separate resistor and capacitor regex settings
        /// read by ImportSerializedData are not set here, so a round trip carries those values
        /// inside the built-in filters instead.
        /// </summary>
        public SerializableFilters GetSerializable()
        {
            return new SerializableFilters()
            {
                NetCategories = new SerializableList<SerializableCategory>(NetCategories.Select(cat => cat.GetSerializable())),
                DeviceCategories = new SerializableList<SerializableCategory>(DeviceCategories.Select(cat => cat.GetSerializable())),
                BuiltInFilters = new SerializableList<SerializableBuiltInFilter>(BuiltInFilters.Values.Select(f => f.ToSerializable())),
            };
        }

        public bool DeepEquals(Filters other)
        {
            if (other == null)
                return false;

            //attempt quick check before the more intensive ones
            if (DeviceCategories.Count() != other.DeviceCategories.Count() ||
                NetCategories.Count() != other.NetCategories.Count() ||
                BuiltInFilters.Count() != other.BuiltInFilters.Count())
            {
                return false;
            }

            // Category lists are compared with IsSameSet using deep equality rather than by
            // reference.
            if (!DeviceCategories.IsSameSet(DeepEqualityComparer<Category<DeviceDescriptor>>.Default, other.DeviceCategories))
                return false;
            if (!NetCategories.IsSameSet(DeepEqualityComparer<Category<NetDescriptor>>.Default, other.NetCategories))
                return false;

            //ordering differs - need some extra checking
            if (BuiltInFilters.Count != other.BuiltInFilters.Count)
                return false;
            // Built-in filters are matched by key, so dictionary enumeration order does not
            // matter; a key missing from the other instance or a filter that differs both fail.
            foreach (KeyValuePair<BuiltInFilterType, BuiltInFilter> kvp in BuiltInFilters)
            {
                if (other.BuiltInFilters.TryGetValue(kvp.Key, out BuiltInFilter otherFilter))
                {
                    if (kvp.Value.DeepEquals(otherFilter))
                        continue;
                }
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Uses only the three counts, so instances with different contents but equal counts
            // share a hash; cheap but coarse.
            return HashCode.Combine(DeviceCategories.Count(), NetCategories.Count(), BuiltInCategories.Count());
        }



        /// <summary>
        /// Categories are appended to the lists left empty by the private constructor. Later steps
        /// overwrite earlier ones: serialized built-in filters first, then the separate resistor
        /// and capacitor settings, then deprecated categories, so a deprecated category's regex
        /// wins over all of them.
        /// </summary>
        private void ImportSerializedData(SerializableFilters settings)
        {
            m_netCategories.AddRange(settings.NetCategories.Select(cat => new NetCategory(cat)));
            m_deviceCategories.AddRange(settings.DeviceCategories.Select(cat => new DeviceCategory(cat)));

            foreach (var serializedFilter in settings.BuiltInFilters)
            {
                m_builtInFilters[serializedFilter.Type] = new BuiltInFilter(serializedFilter);
            }
            //now handle resistor and capacitor regex - which may be set from prior versions of the app
            if (settings.RegistorRegEx != null)
            {
                m_builtInFilters[BuiltInFilterType.Resistor].RegExp = settings.RegistorRegEx;
            }
            if (settings.ResistorBomDescRegex != null)
            {
                var bomDescFilter = new BomFieldRegex(BomField.Description, settings.ResistorBomDescRegex);
                m_builtInFilters[BuiltInFilterType.Resistor].BomRegexFilters[BomField.Description] = bomDescFilter;
            }
            if (settings.ResistorBomValueRegex != null)
            {
                var bomValueFilter = new BomFieldRegex(BomField.Value, settings.ResistorBomValueRegex);
                m_builtInFilters[BuiltInFilterType.Resistor].BomRegexFilters[BomField.Value] = bomValueFilter;
            }
            if (settings.CapacitorRegEx != null)
            {
                m_builtInFilters[BuiltInFilterType.Capacitor].RegExp = settings.CapacitorRegEx;
            }

            // Update connectors simple pattern if they match the format from App v3.2
            var connectors = settings.DeviceCategories.Where(dc => dc.DisplayName == m_connectorsString).FirstOrDefault();
            // Only the exact old pattern string is replaced; a connectors category the user edited
            // keeps its pattern.
            if (connectors?.SimplePattern == "CON#,CN#,J#")
            {
                // The imported list mirrors the serialized categories one for one, so the first
                // match here is the category checked above.
                m_deviceCategories.Where(dc => dc.DisplayName == m_connectorsString).First().SimplePattern = Resources.SimplePattern_Selector_Connectors;
            }
            // Handle deprecated builtin filter names from v9.4.0 and earlier
            SetCategoryRegexToBuiltInFilter("Suggested Diodes", BuiltInFilterType.Diode);
            SetCategoryRegexToBuiltInFilter("Suggested Resistor Packs", BuiltInFilterType.ResistorPacks);
            SetCategoryRegexToBuiltInFilter("Suggested Unfitted Devices", BuiltInFilterType.Unfitted);


        }

        /// <summary>
        /// Moves the regex and BOM filters of an old device category into the given builtin filter and removes the old category.
        /// </summary>
        private void SetCategoryRegexToBuiltInFilter(string oldDisplayName, BuiltInFilterType newFilter)
        {
            // Only the first category with the old name is moved; any further duplicates stay in
            // the list.
            DeviceCategory deviceCategory = m_deviceCategories.FirstOrDefault(x => x.DisplayName == oldDisplayName);
            if (deviceCategory != null)
            {
                string oldRegEx = deviceCategory.RegExp;
                // The regex is copied even if null, so a deprecated category without a regex
                // clears the built-in filter's regex.
                m_builtInFilters[newFilter].RegExp = oldRegEx;
                foreach (var bomRegexFilter in deviceCategory.BomRegexFilters)
                {
                    // Merges by key: matching BOM fields are overwritten with the same
                    // BomFieldRegex instances, which become shared with nothing else once the
                    // category is removed below; other fields on the built-in filter remain.
                    m_builtInFilters[newFilter].BomRegexFilters[bomRegexFilter.Key] = bomRegexFilter.Value;
                }
                m_deviceCategories.Remove(deviceCategory);
            }
        }

        /// <summary>
        /// The filter's RegExp is read once here and passed to each category, so later changes to
        /// the filter's regex reach these categories only after the categories are rebuilt.
        /// </summary>
        private void SetCapacitorCategories(IQueryDeviceController controller)
        {
            var capacitorFilter = m_builtInFilters[BuiltInFilterType.Capacitor];
            capacitorFilter.AddCategories(new FilteredDeviceCategory[]
            {
                new FilteredDeviceCategory(Resources.Filter_SuggestedCouplingCapacitors, capacitorFilter.RegExp, d => controller.IsDeviceCouplingCapacitor(d), new[] {"AC Coupling Capacitor.pdd"} ),
                new FilteredDeviceCategory(Resources.Filter_SugestedIgnoreCapacitors, capacitorFilter.RegExp, d => controller.DoesDeviceLookLikeIgnoreCapacitor(d) ),
                new FilteredDeviceCategory(Resources.Filter_SuggestedOtherCapacitors, capacitorFilter.RegExp, d => controller.IsDeviceIndeterminateCapacitor(d) ),
            });
        }

        /// <summary>
        /// The pull and indeterminate predicates read resistorFilter.RegExp each time they run,
        /// while the second argument is a copy taken now; after a regex edit the two can differ
        /// until SetProjectSpecificCategories runs again.
        /// </summary>
        private void SetResistorCategories(IQueryDeviceController controller)
        {
            var resistorFilter = m_builtInFilters[BuiltInFilterType.Resistor];
            resistorFilter.AddCategories(new FilteredDeviceCategory[]
            {
                new FilteredDeviceCategory( Resources.Filter_SuggestedPullResistors, resistorFilter.RegExp, d => controller.IsDevicePullResistor( d, resistorFilter.RegExp ), d => controller.GetResistanceValue( d ), new[] {"pull-resistor.pdd"}),
                new FilteredDeviceCategory( Resources.Filter_SuggestedSeriesResistors, resistorFilter.RegExp, d => controller.IsDeviceSeriesResistor( d ), d => controller.GetResistanceValue( d ), new[] {"resistor.pdd"}),
                new FilteredDeviceCategory( Resources.Filter_SuggestedBiasTermResistors, resistorFilter.RegExp, d => controller.IsDeviceBiasTermResistor( d ), d => controller.GetResistanceValue( d ), new[] {"Bias Term Resistor.pdd"}),
                new FilteredDeviceCategory( Resources.Filter_SuggestedDiffTermResistors, resistorFilter.RegExp, d => controller.IsDeviceDiffTermResistor( d ), d => controller.GetResistanceValue( d ), new[] {"Diff Term Resistor.pdd"}),
                new FilteredDeviceCategory( Resources.Filter_SuggestedOtherResistors, resistorFilter.RegExp, d => controller.IsDeviceIndeterminateResistor(d, resistorFilter.RegExp), d => controller.GetResistanceValue(d), new[] {"pull-resistor.pdd", "resistor.pdd", "Bias Term Resistor.pdd", "Diff Term Resistor.pdd"})
            });
        }

        /// <summary>
        /// A null list is treated as empty. Names are split by substring: "Pull Resistor Pack
        /// 8.pdd" goes to the pull list, while every name, matched or not, also goes to the "other"
        /// category through files.
        /// </summary>
        public void SetResistorPackBuiltInCategories(IQueryDeviceController controller, IEnumerable<string> ResistorPackFiles)
        {
            var files = ResistorPackFiles?.ToList() ?? new List<string>();
            var pullResPackFileNames = files.Where(fn => fn.Contains("Pull Resistor Pack")).ToList();
            var biasTermResPackFileNames = files.Where(fn => fn.Contains("Bias Term Resistor Pack")).ToList();
            var seriesResPackFileNames = files.Where(fn => fn.Contains("Pin Resistor Pack")).ToList();
            var resistorPackFilter = m_builtInFilters[BuiltInFilterType.ResistorPacks];
            // Clears only this filter's categories, so this method can be called on its own
            // without disturbing the other built-in filters.
            resistorPackFilter.ClearCategories();
            resistorPackFilter.AddCategories(new FilteredDeviceCategory[]
            {
                new FilteredDeviceCategory( Resources.Filter_SuggestedPullResistorPacks, resistorPackFilter.RegExp, d => controller.IsDevicePullResistorPack(d), d => controller.GetResistanceValue(d), pullResPackFileNames),
                new FilteredDeviceCategory(Resources.Filter_SuggestedBiasTermResistorPacks, resistorPackFilter.RegExp, d => controller.IsDeviceBiasTermResistorPack(d), d => controller.GetResistanceValue(d), biasTermResPackFileNames),
                new FilteredDeviceCategory(Resources.Filter_SuggestedSeriesResistorPacks, resistorPackFilter.RegExp, d => controller.IsDeviceSeriesResistorPack(d), d => controller.GetResistanceValue(d), seriesResPackFileNames),
                new FilteredDeviceCategory(Resources.Filter_SuggestedOtherResistorPacks, resistorPackFilter.RegExp, d => controller.IsDeviceIndeterminateResistorPack( d), d => controller.GetResistanceValue( d ), files)
            });
        }

        /// <summary>
        /// Ferrites, fuses and inductors accept only two-pin devices; diodes accept two or three
        /// pins. Each category also receives its filter's regex as read now.
        /// </summary>
        private void SetAdditionalBuiltInCategories(IQueryDeviceController controller)
        {
            var ferriteBeadFilter = m_builtInFilters[BuiltInFilterType.Ferrite];
            ferriteBeadFilter.AddCategory(
                new FilteredDeviceCategory(Resources.Filter_SuggestedFerriteBeads, ferriteBeadFilter.RegExp, d => controller.GetDevicePinCount(d) == 2, new[] {"Ferrite Bead.pdd"})
            );
            var fuseFilter = m_builtInFilters[BuiltInFilterType.Fuse];
            fuseFilter.AddCategory(
                new FilteredDeviceCategory(Resources.Filter_SuggestedFuses, fuseFilter.RegExp, d => controller.GetDevicePinCount(d) == 2, new[] {"Fuse.pdd"})
            );
            var inductorFilter = m_builtInFilters[BuiltInFilterType.Inductor];
            inductorFilter.AddCategory(
                new FilteredDeviceCategory(Resources.Filter_SuggestedInductors, inductorFilter.RegExp, d => controller.GetDevicePinCount(d) == 2, new[] { "Inductor.pdd" })
            );
            var diodeFilter = m_builtInFilters[BuiltInFilterType.Diode];
            diodeFilter.AddCategory(
                new FilteredDeviceCategory(Resources.Filter_SuggestedDiodes, diodeFilter.RegExp, d => controller.GetDevicePinCount(d) == 2 || controller.GetDevicePinCount(d) == 3)
            );
            var unfittedFilter = m_builtInFilters[BuiltInFilterType.Unfitted];
            // ToList takes a snapshot of the Unfitted BOM regexes, so BOM filters added or removed
            // afterwards do not affect this category until it is rebuilt.
            unfittedFilter.AddCategory(
                new UnfittedDeviceCategory(Resources.Filter_SuggestedUnfittedDevices, unfittedFilter.RegExp, unfittedFilter.BomRegexFilters.Select(brf => brf.Value).ToList())
            );
        }
    }
}
