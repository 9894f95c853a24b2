/*
 * Builds the column and row model that the exporters read from a BOM manager. Visible parameters
 * that exist in the schema become columns with a caption, type, width and unique id. Each
 * component becomes a row whose values are looked up by column name. Columns are computed once in
 * the constructor, while rows and their values are enumerated from the schema each time they are
 * read.
 */
namespace Melnotro.BOM.Export.Exporters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ActiveBOM;
    using Schema;

    internal sealed class BomGrid
    {
        private const int DefaultColumnWidth = 100;

        public BomGrid(IBomManager manager)
        {
            Manager = manager;
            // Holds only visible parameters that have a definition, so the First lookup for the
            // type below cannot fail on names kept here.
            var visibleOrderWithAliases = this.GetVisibleOrderWithAliases();
            var paramNames = new HashSet<string>(visibleOrderWithAliases.Select(vo => vo.Value ?? vo.Key), StringComparer.OrdinalIgnoreCase);
            // When the product supports the NoGUI feature, captions are the raw parameter names
            // instead of user aliases.
            var useNames = DXP.GlobalVars.Client.ProductInfo().SupportsUIFeature("NoGUI", false);

            Columns = Manager
                .Options
                .VisibleOrder
                .Where(vo => visibleOrderWithAliases.ContainsKey(vo.Item1))
                .Select(vo =>
                {
                    var name = vo.Item1;
                    // E.g. a parameter Comment with alias Description is captioned Description in
                    // the GUI and Comment under NoGUI; without an alias it is Comment in both.
                    var caption = !useNames ? (visibleOrderWithAliases[name] ?? name): name;
                    var type = Manager.Schema.ParameterDefinitions.First(pd => string.Equals(pd.Name, name, StringComparison.OrdinalIgnoreCase)).Type;
                    var width = vo.Item2;

                    return new Column(paramNames.SerializeNameToUniqueId(caption), name, caption, type, width);
                })
                .ToList();

            // Deferred Select: components are read from the schema whenever Rows is enumerated,
            // not captured here.
            Rows = Manager.Schema.Components.Select(c => new Row(this, c));
        }

        public IBomManager Manager { get; }

        public IEnumerable<Column> Columns { get; }

        public IEnumerable<Row> Rows { get; }

        private Dictionary<string, string> GetVisibleOrderWithAliases()
        {
            Dictionary<string, string> visibleOrderWithAliases;

            if (Manager.IsActiveBom())
            {
                var aliases = Manager.AsActiveBom().Options.ColumnsAliases.ToDictionary(ca => ca.Item1, ca => ca.Item2);

                visibleOrderWithAliases = Manager.Options.VisibleOrder.ToDictionary(v => v.Item1, v =>
                {
                    string alias;
                    // A missing or whitespace-only alias is stored as null so callers fall back to
                    // the parameter name.
                    aliases.TryGetValue(v.Item1, out alias);

                    return string.IsNullOrWhiteSpace(alias) ? null : alias;
                });
            }
            else
            {
                visibleOrderWithAliases = Manager.Options.VisibleOrder.ToDictionary(v => v.Item1, v => (string)null);
            }

            foreach (var item in Manager.Options.VisibleOrder)
            {
                var paramName = item.Item1;

                // Names are compared ignoring case, so a visible entry is kept if a definition
                // matches in any casing.
                if (Manager.Schema.ParameterDefinitions.FirstOrDefault(pd => string.Equals(pd.Name, paramName, StringComparison.OrdinalIgnoreCase)) == null)
                {
                    visibleOrderWithAliases.Remove(paramName);
                }
            }

            return visibleOrderWithAliases;
        }

        public sealed class Column
        {
            public Column(string id, string name, string caption, BomParameterType type, int width)
            {
                Id = id;
                Name = name;
                Caption = caption;
                Type = type;
                // A non-positive width, such as 0 or -1, falls back to 100.
                Width = width > 0 ? width : DefaultColumnWidth;
            }

            public string Id { get; }

            public string Name { get; }

            public string Caption { get; }

            public BomParameterType Type { get; }

            public int Width { get; }
        }

        public sealed class Row
        {
            private readonly BomGrid grid;
            private readonly IBomComponent component;

            public Row(BomGrid grid, IBomComponent component)
            {
                this.grid = grid;
                this.component = component;
            }

            /// <summary>
            /// Values follow Columns order and index the component's parameters by the column's
            /// parameter name, not its caption or id.
            /// </summary>
            public IEnumerable<RowValue> Values => grid.Columns.Select(c => new RowValue(c, ((IIndexableProperty<string, object>)component.Parameters.Value)[c.Name]));
        }

        public sealed class RowValue
        {
            public RowValue(Column column, object value)
            {
                Column = column;
                Value = value;
            }

            public Column Column { get; }

            public object Value { get; }
        }
    }
}
