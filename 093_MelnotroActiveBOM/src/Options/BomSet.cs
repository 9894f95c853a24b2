/*
 * Holds one named BOM view configuration and round-trips it through an IParameterList. The
 * configuration is a sort order, a column list with optional integers per view mode, a filter
 * string per view mode, the current view mode and a not-fitted flag. ExportTo writes flat keys:
 * "Name", "ViewMode", "SortOrder", one "<Mode>Column" and one "<Mode>Filter" key per dictionary
 * entry, and "ShowNotFitted". ImportFrom rebuilds every property from those keys, replacing the
 * collections rather than merging into them. ExportTo needs Columns and FilterStrings to be set,
 * either by the full constructor with non-null dictionaries or by ImportFrom.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Options
{
    public class BomSet : IBomSet
    {
        /// <summary>
        /// Joins list items in the exported strings, and any item containing it is quoted with '"'
        /// before joining.
        /// </summary>
        internal const char Separator = '~';

        public List<Tuple<string, ListSortDirection>> SortOrder { get; private set; }

        public Dictionary<ActiveBomViewMode, List<KeyValuePair<string, int?>>> Columns { get; private set; }

        public Dictionary<ActiveBomViewMode, string> FilterStrings { get; private set; }

        public string Name { get; private set; }

        public ActiveBomViewMode ViewMode { get; private set; }

        public bool ShowNotFitted { get; private set; }

        public BomSet()
        {
        }

        public BomSet(string name,
            ActiveBomViewMode? viewMode,
            IEnumerable<Tuple<string, ListSortDirection>> sortOrder,
            Dictionary<ActiveBomViewMode, List<KeyValuePair<string, int?>>> columns,
            Dictionary<ActiveBomViewMode, string> filterStrings,
            bool showNotFitted)
        {
            Name = name;
            // ToList copies the sequence into a new list that this object owns; a null sequence
            // gives an empty list.
            SortOrder = sortOrder?.ToList() ?? new List<Tuple<string, ListSortDirection>>();
            if (columns is not null)
            {
                // Makes a new dictionary, but its List values are the same instances as the
                // caller's. When columns is null, Columns stays null.
                Columns = columns.ToDictionary(pair => pair.Key, pair => pair.Value);
            }

            if (filterStrings is not null)
            {
                FilterStrings = new Dictionary<ActiveBomViewMode, string>();
                foreach (var key in filterStrings)
                {
                    FilterStrings.Add(key.Key, key.Value);
                }
            }

            // A null view mode becomes the enum's zero value.
            ViewMode = viewMode.GetValueOrDefault();
            ShowNotFitted = showNotFitted;
        }

        public void ExportTo(IParameterList destination)
        {
            destination.Set("Name", Name);
            destination.Set("ViewMode", Enum.GetName(typeof(ActiveBomViewMode), ViewMode));
            // Each entry becomes "name,direction". For example, [("Comment", Ascending), ("Value",
            // Descending)] gives "Comment,Ascending~Value,Descending".
            var sortOrderString =
                string.Join(
                    Separator.ToString(),
                    SortOrder.Select(tuple => $"{tuple.Item1},{tuple.Item2}".QuoteIfNeeded('"', new[] { Separator })).ToArray()
                );
            destination.Set("SortOrder", sortOrderString);
            foreach (var key in Columns.Keys)
            {
                var columnStringKey = Enum.GetName(typeof(ActiveBomViewMode), key) + "Column";
                destination.Set(columnStringKey, GenerateColumnString(Columns[key]));
            }

            foreach (var key in FilterStrings.Keys)
            {
                var filterStringKey = Enum.GetName(typeof(ActiveBomViewMode), key) + "Filter";
                // LegacyFilterCompatibility.EnsureLegacyCompatible returns the filter unchanged,
                // so the current form is what gets written.
                destination.Set(filterStringKey, LegacyFilterCompatibility.EnsureLegacyCompatible(FilterStrings[key]));
            }

            destination.Set("ShowNotFitted", ShowNotFitted);
        }

        public void ImportFrom(IParameterList source)
        {
            Name = source.Get("Name", "");
            // The TryParse result is ignored; on a missing or unknown name, viewMode is left at
            // the enum's zero value.
            Enum.TryParse(source.Get("ViewMode", ""), out ActiveBomViewMode viewMode);
            ViewMode = viewMode;
            // Empty segments are dropped. A segment with no comma sorts Ascending, and so does an
            // unparsable direction, because TryParse resets its out value to default (Ascending).
            SortOrder = source.Get("SortOrder", "")
                .SplitQuoted(new[] { Separator }, '"')
                .Where(s => !string.IsNullOrEmpty(s))
                .Select(s => s.Split(','))
                .Select(
                    strings =>
                    {
                        var by = ListSortDirection.Ascending;
                        if (strings.Length > 1)
                        {
                            Enum.TryParse(strings[1], out by);
                        }

                        return new Tuple<string, ListSortDirection>(strings[0], by);
                    })
                .ToList();
            Columns = new Dictionary<ActiveBomViewMode, List<KeyValuePair<string, int?>>>();
            // Only modes whose "<Mode>Column" key exists get an entry, so an absent mode is
            // missing from Columns rather than mapped to an empty list.
            foreach (ActiveBomViewMode key in Enum.GetValues(typeof(ActiveBomViewMode)))
            {
                var columnKey = Enum.GetName(typeof(ActiveBomViewMode), key) + "Column";
                if (!source.TryGet(columnKey, out string columnString))
                {
                    continue;
                }

                var list = new List<KeyValuePair<string, int?>>();
                foreach (var kvp in columnString.SplitQuoted(new[] { Separator }, '"'))
                {
                    var parts = kvp.Split(',');
                    // Segments without a comma are skipped, and anything after the second part is
                    // ignored. For example, "Value,120~Comment," yields ("Value", 120) and
                    // ("Comment", null).
                    if (parts.Length > 1)
                    {
                        list.Add(
                            new KeyValuePair<string, int?>(
                                parts[0],
                                int.TryParse(parts[1], out var intValue) ? intValue : (int?)null));
                    }
                }
                Columns.Add(key, list);
            }

            FilterStrings = new Dictionary<ActiveBomViewMode, string>();
            foreach (ActiveBomViewMode key in Enum.GetValues(typeof(ActiveBomViewMode)))
            {
                var filterKey = Enum.GetName(typeof(ActiveBomViewMode), key) + "Filter";
                if (!source.TryGet(filterKey, out string filterValue))
                {
                    continue;
                }

                // Old-style parameter references are rewritten to the current bracket form before
                // the filter is stored.
                filterValue = LegacyFilterCompatibility.FromLegacyFormat(filterValue);
                FilterStrings.Add(key, filterValue);
            }

            ShowNotFitted = source.Get("ShowNotFitted", false);
        }

        private string GenerateColumnString(IEnumerable<KeyValuePair<string, int?>> column)
        {
            // A null value formats as empty, so ("Comment", null) becomes "Comment,". A literal
            // "~" matching Separator is appended after every item.
            var ret = column
                .Aggregate(string.Empty, (current, pair) => current + $"{pair.Key},{pair.Value}".QuoteIfNeeded('"', new[] { Separator }) + "~");
            // Removes the trailing "~"; an empty column list stays "".
            return ret.Length == 0 ? ret : ret.Substring(0, ret.Length - 1);
        }
    }
}
