using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager.UI.Controls.Implementation;

namespace Melnotro.LayerStackManager.UI.Controls
{
    /// <summary>
    /// The properties of one layer grid row as a list of name/value entries; values are read from
    /// and written to the row.
    /// </summary>
    public class LayerPropertyGrid : Control
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.Register(nameof(Row), typeof(LayerGridRow), typeof(LayerPropertyGrid),
            new PropertyMetadata(null, (d, e) => ((LayerPropertyGrid)d).UpdateFromSource()));

        static LayerPropertyGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LayerPropertyGrid), new FrameworkPropertyMetadata(typeof(LayerPropertyGrid)));
        }

        public LayerGridRow Row
        {
            get { return (LayerGridRow)GetValue(RowProperty); }
            set { SetValue(RowProperty, value); }
        }

        public ObservableList<LayerPropertyGridItem> Items { get; } = new ObservableList<LayerPropertyGridItem>();

        /// <summary>One entry per property the row's layer type has, in the row's column order.</summary>
        public void UpdateFromSource()
        {
            Items.Clear();
            var row = Row;
            if (row?.SourceLayer == null)
                return;
            foreach (var property in row.Type.Properties.Where(p => row.Keys.Contains(p.Id.Name)))
            {
                var item = new LayerPropertyGridItem(this, row.SourceLayer.LayerId, property);
                item.UpdateFromSource();
                Items.Add(item);
            }
        }

        public object GetPropertyValue(IPropertyMetadata property) => Row?[property.Id.Name];

        public void SetPropertyValue(IPropertyMetadata property, object value)
        {
            if (Row != null && !Equals(Row[property.Id.Name], value))
                Row[property.Id.Name] = value;
        }

        public bool CanEditProperty(IPropertyMetadata property) => Row?.CanEditProperty(property.Id) == true;

        /// <summary>The row's errors about the property, one per line; null when there are none.</summary>
        public string GetPropertyError(IPropertyMetadata property)
        {
            var errors = Row?.ValidationManager.ValidationResult.GetErrorsForProperty(Row, property.Id.Name.GetIndexerPropertyName()).Select(a => a.Message).ToList();
            return errors == null || errors.Count == 0 ? null : string.Join(System.Environment.NewLine, errors);
        }
    }
}
