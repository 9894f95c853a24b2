using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Options
{
    /// <summary>
    /// The visible columns of each view mode. Stored as one parameter per view mode: "Name,Width~Name,Width".
    /// </summary>
    public class GroupedColumnSet : NotifyPropertyChanged, IViewModeColumnSet
    {
        private const char ColumnSeparator = '~';

        private readonly Dictionary<ActiveBomViewMode, IList<GridColumnInfo>> columns = new Dictionary<ActiveBomViewMode, IList<GridColumnInfo>>();

        /// <summary>The columns of the view mode; a mode without columns gives an empty list.</summary>
        public IList<GridColumnInfo> this[ActiveBomViewMode viewMode]
        {
            get { return columns.TryGetValue(viewMode, out var list) ? list : new List<GridColumnInfo>(); }
            set
            {
                columns[viewMode] = value?.ToList() ?? new List<GridColumnInfo>();
                OnPropertyChanged("Item[]");
            }
        }

        public IEnumerable<ActiveBomViewMode> Keys => columns.Keys;

        public void Assign(IViewModeColumnSet other)
        {
            columns.Clear();
            foreach (var key in other.Keys)
                columns[key] = other[key].ToList();
            OnPropertyChanged("Item[]");
        }

        public void CopyFrom(IViewModeColumnSet source) => Assign(source);

        public void CopyTo(IViewModeColumnSet destination) => destination.AsCopyable().Assign(this);

        public void ExportTo(IParameterList destination)
        {
            foreach (var pair in columns)
            {
                destination.Set(pair.Key.ToEnumString(), string.Join(ColumnSeparator.ToString(),
                    pair.Value.Select(c => $"{c.Name},{c.Width}".QuoteIfNeeded(Consts.QuoteChar, ColumnSeparator))));
            }
        }

        public void ImportFrom(IParameterList source)
        {
            foreach (var name in source.Names)
            {
                if (!Enum.TryParse(name, true, out ActiveBomViewMode viewMode))
                    continue;
                columns[viewMode] = source.Get(name, "")
                    .SplitQuoted(ColumnSeparator, Consts.QuoteChar)
                    .Where(column => column.Length > 0)
                    .Select(ParseColumn)
                    .ToList();
            }
            OnPropertyChanged("Item[]");
        }

        private static GridColumnInfo ParseColumn(string column)
        {
            var separator = column.LastIndexOf(',');
            if (separator < 0)
                return new GridColumnInfo(column, null);
            var width = int.TryParse(column.Substring(separator + 1), out var value) ? value : (int?)null;
            return new GridColumnInfo(column.Substring(0, separator), width);
        }
    }

    public static class GridColumnInfoExtensions
    {
        /// <summary>The columns as a visible order (name and width; no width gives 0, the default width).</summary>
        public static IEnumerable<Tuple<string, int>> ToVisibleOrder(this IEnumerable<GridColumnInfo> columns)
        {
            return columns.Select(c => Tuple.Create(c.Name, c.Width ?? 0)).ToList();
        }

        /// <summary>A visible order as columns (a width of 0 or less is the default width: none set).</summary>
        public static IList<GridColumnInfo> ToColumns(this IEnumerable<Tuple<string, int>> visibleOrder)
        {
            return visibleOrder.Select(v => new GridColumnInfo(v.Item1, v.Item2 > 0 ? v.Item2 : null)).ToList();
        }

        /// <summary>Columns written as parameters ("Name=Width" separated by the separator; see ToParameters).</summary>
        public static IList<GridColumnInfo> ToColumns(this string columns, char separator)
        {
            return ParameterList.FromString(columns ?? string.Empty, separator, false, '"')
                .Select(p => new GridColumnInfo(p.Key, int.TryParse(p.Value, out var width) ? width : null))
                .ToList();
        }

        /// <summary>The columns as stored options: name and width, the given width where none is set.</summary>
        public static IEnumerable<Tuple<string, int>> ToOptions(this IEnumerable<GridColumnInfo> columns, int defaultWidth)
        {
            return columns.Select(c => Tuple.Create(c.Name, c.Width ?? defaultWidth)).ToList();
        }

        /// <summary>The columns as parameters: name and width (empty when not set).</summary>
        public static IParameterList ToParameters(this IEnumerable<GridColumnInfo> columns)
        {
            return ParameterList.FromEnumerable(columns.Select(c => new KeyValuePair<string, string>(c.Name, c.Width?.ToString() ?? "")));
        }
    }
}
