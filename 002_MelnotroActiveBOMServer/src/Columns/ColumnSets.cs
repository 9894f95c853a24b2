using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melnotro.ActiveBOM.Server.Columns.Core;
using Melnotro.Controls.Wpf;

namespace Melnotro.ActiveBOM.Server.Columns
{
    /// <summary>The view modes of the Active BOM grid that have their own columns.</summary>
    public static class BomViewModes
    {
        public static IReadOnlyList<ActiveBomViewMode> All { get; } = new[]
        {
            ActiveBomViewMode.UserGrouped,
            ActiveBomViewMode.SourceGrouped,
            ActiveBomViewMode.ItemQuantities,
        };
    }

    /// <summary>Where a column goes among the shown ones: first, last, or after another column.</summary>
    public sealed class ColumnPosition
    {
        private ColumnPosition(BomColumn after, bool first)
        {
            After = after;
            IsFirst = first;
        }

        public static ColumnPosition First { get; } = new ColumnPosition(null, true);

        public static ColumnPosition Last { get; } = new ColumnPosition(null, false);

        public static ColumnPosition NextTo(BomColumn column) => new ColumnPosition(column, false);

        public BomColumn After { get; }

        public bool IsFirst { get; }

        /// <summary>The index in the columns; a column to follow that is not there puts it last.</summary>
        public int IndexIn(IList<BomColumn> columns)
        {
            if (IsFirst)
                return 0;
            var index = After == null ? -1 : columns.IndexOf(After);
            return index < 0 ? columns.Count : index + 1;
        }
    }

    /// <summary>A sort of the grid: by a column, in a direction.</summary>
    public sealed class ColumnSortInfo
    {
        public ColumnSortInfo(IColumn column, ListSortDirection direction)
        {
            Column = column;
            Direction = direction;
        }

        public IColumn Column { get; }

        public ListSortDirection Direction { get; }
    }

    /// <summary>The columns of each view mode, by name (parameter name, or the column's id).</summary>
    public class ModeDependedColumnsDictionary
    {
        private readonly Dictionary<ActiveBomViewMode, Dictionary<string, BomColumn>> columns =
            BomViewModes.All.ToDictionary(m => m, m => new Dictionary<string, BomColumn>(StringComparer.OrdinalIgnoreCase));

        public IEnumerable<BomColumn> this[ActiveBomViewMode mode] => Columns(mode).Values;

        public bool TryGet(ActiveBomViewMode mode, string name, out BomColumn column)
        {
            return Columns(mode).TryGetValue(name, out column);
        }

        public BomColumn EnsureContains(ActiveBomViewMode mode, string name, Func<BomColumn> create)
        {
            if (!TryGet(mode, name, out var column))
                Columns(mode)[name] = column = create();
            return column;
        }

        /// <summary>In every mode that lacks it; the modes share the one column made.</summary>
        public void EnsureContains(string name, Func<BomColumn> create)
        {
            BomColumn created = null;
            foreach (var mode in columns.Keys)
            {
                if (!TryGet(mode, name, out _))
                    Columns(mode)[name] = created = created ?? create();
            }
        }

        public void Set(ActiveBomViewMode mode, string name, BomColumn column)
        {
            Columns(mode)[name] = column;
        }

        public void Remove(Func<BomColumn, bool> match)
        {
            foreach (var byName in columns.Values)
            {
                foreach (var key in byName.Where(p => match(p.Value)).Select(p => p.Key).ToList())
                    byName.Remove(key);
            }
        }

        private Dictionary<string, BomColumn> Columns(ActiveBomViewMode mode)
        {
            if (!columns.TryGetValue(mode, out var byName))
                columns[mode] = byName = new Dictionary<string, BomColumn>(StringComparer.OrdinalIgnoreCase);
            return byName;
        }
    }

    /// <summary>The shown columns of each view mode, in their order; Changed tells of any change.</summary>
    public class ModeDependedColumnSet
    {
        private readonly Dictionary<ActiveBomViewMode, List<BomColumn>> columns = new Dictionary<ActiveBomViewMode, List<BomColumn>>();

        public event EventHandler Changed;

        public IReadOnlyList<BomColumn> this[ActiveBomViewMode mode] => columns.TryGetValue(mode, out var list) ? list.AsReadOnly() : new List<BomColumn>().AsReadOnly();

        public void Set(ActiveBomViewMode mode, IEnumerable<BomColumn> newColumns)
        {
            var list = newColumns.Distinct().ToList();
            if (columns.TryGetValue(mode, out var current) && current.SequenceEqual(list))
                return;
            columns[mode] = list;
            OnChanged();
        }

        /// <summary>A column already shown stays where it is.</summary>
        public void Insert(ActiveBomViewMode mode, ColumnPosition position, BomColumn column)
        {
            var list = this[mode].ToList();
            if (list.Contains(column))
                return;
            list.Insert(position.IndexIn(list), column);
            Set(mode, list);
        }

        public void Remove(Func<BomColumn, bool> match)
        {
            var changed = false;
            foreach (var list in columns.Values)
                changed |= list.RemoveAll(c => match(c)) > 0;
            if (changed)
                OnChanged();
        }

        /// <summary>
        /// Keeps the columns of one band (parent header) together, in the order the bands and the
        /// columns come first.
        /// </summary>
        public void UpdateOrder()
        {
            foreach (var mode in columns.Keys.ToList())
            {
                var list = columns[mode];
                var ordered = list.GroupBy(c => c.ParentHeader ?? string.Empty).SelectMany(g => g).ToList();
                if (!ordered.SequenceEqual(list))
                    Set(mode, ordered);
            }
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The custom columns of the BOM (the user's own parameters).</summary>
    public class CustomColumnsSet : ObservableItemsCollection<BomParameterColumn>
    {
        public CustomColumnsSet()
        {
            CollectionChanged += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Changed;

        public bool Contains(BomColumn column) => column is BomParameterColumn custom && base.Contains(custom);

        public bool TryGetByName(string name, out BomColumn column)
        {
            column = this.FirstOrDefault(c => string.Equals(c.ParameterName, name, StringComparison.OrdinalIgnoreCase));
            return column != null;
        }

        public void Assign(IEnumerable<BomParameterColumn> columns)
        {
            Reset(columns.ToList());
        }
    }
}
