// Stand-in for DevExpress.Xpf.Grid: grid columns and bands.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public enum FixedStyle { None, Left, Right }
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }

    public abstract class BaseColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(BaseColumn));
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(BaseColumn),
            new PropertyMetadata(true, (d, e) => ((BaseColumn)d).View?.UpdateVisibleColumns()));
        public static readonly DependencyProperty VisibleIndexProperty = DependencyProperty.Register("VisibleIndex", typeof(int), typeof(BaseColumn),
            new PropertyMetadata(-1, (d, e) => ((BaseColumn)d).View?.UpdateVisibleColumns()));
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(BaseColumn),
            new PropertyMetadata(double.NaN, (d, e) => ((BaseColumn)d).ActualWidth = (double)e.NewValue));
        public static readonly DependencyProperty FixedProperty = DependencyProperty.Register("Fixed", typeof(FixedStyle), typeof(BaseColumn));
        private static readonly DependencyPropertyKey ActualWidthPropertyKey = DependencyProperty.RegisterReadOnly("ActualWidth", typeof(double), typeof(BaseColumn),
            new PropertyMetadata(double.NaN, (d, e) => ((BaseColumn)d).OnActualHeaderWidthChanged()));

        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public bool Visible { get => (bool)GetValue(VisibleProperty); set => SetValue(VisibleProperty, value); }
        public int VisibleIndex { get => (int)GetValue(VisibleIndexProperty); set => SetValue(VisibleIndexProperty, value); }
        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public double ActualWidth { get => (double)GetValue(ActualWidthPropertyKey.DependencyProperty); private set => SetValue(ActualWidthPropertyKey, value); }
        public FixedStyle Fixed { get => (FixedStyle)GetValue(FixedProperty); set => SetValue(FixedProperty, value); }
        public HorizontalAlignment HorizontalHeaderContentAlignment { get; set; }

        /// <summary>The view showing this column; set when the column is added to a grid.</summary>
        public DataViewBase View { get; internal set; }

        /// <summary>The row of band columns this column sits in (read by reflection by band layout code).</summary>
        internal BandRow BandRow { get; set; }

        protected virtual void OnActualHeaderWidthChanged() { }
    }

    public abstract class ColumnBase : BaseColumn
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register("FieldName", typeof(string), typeof(ColumnBase));
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register("ReadOnly", typeof(bool), typeof(ColumnBase));
        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register("AllowEditing", typeof(DefaultBoolean), typeof(ColumnBase), new PropertyMetadata(DefaultBoolean.Default));
        public static readonly DependencyProperty AllowSortingProperty = DependencyProperty.Register("AllowSorting", typeof(DefaultBoolean), typeof(ColumnBase), new PropertyMetadata(DefaultBoolean.Default));
        public static readonly DependencyProperty SortOrderProperty = DependencyProperty.Register("SortOrder", typeof(ColumnSortOrder), typeof(ColumnBase));
        public static readonly DependencyProperty SortIndexProperty = DependencyProperty.Register("SortIndex", typeof(int), typeof(ColumnBase), new PropertyMetadata(-1));
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register("EditSettings", typeof(BaseEditSettings), typeof(ColumnBase));
        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(ColumnBase));
        public static readonly DependencyProperty CellTemplateSelectorProperty = DependencyProperty.Register("CellTemplateSelector", typeof(DataTemplateSelector), typeof(ColumnBase));

        public string FieldName { get => (string)GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
        public bool ReadOnly { get => (bool)GetValue(ReadOnlyProperty); set => SetValue(ReadOnlyProperty, value); }
        public DefaultBoolean AllowEditing { get => (DefaultBoolean)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }
        public DefaultBoolean AllowSorting { get => (DefaultBoolean)GetValue(AllowSortingProperty); set => SetValue(AllowSortingProperty, value); }
        public ColumnSortOrder SortOrder { get => (ColumnSortOrder)GetValue(SortOrderProperty); set => SetValue(SortOrderProperty, value); }
        public int SortIndex { get => (int)GetValue(SortIndexProperty); set => SetValue(SortIndexProperty, value); }
        public BaseEditSettings EditSettings { get => (BaseEditSettings)GetValue(EditSettingsProperty); set => SetValue(EditSettingsProperty, value); }
        public DataTemplate CellTemplate { get => (DataTemplate)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }
        public DataTemplateSelector CellTemplateSelector { get => (DataTemplateSelector)GetValue(CellTemplateSelectorProperty); set => SetValue(CellTemplateSelectorProperty, value); }
        public ControlTemplate DisplayTemplate { get; set; }
        public ControlTemplate EditTemplate { get; set; }
        public BindingBase Binding { get; set; }
        public UnboundColumnType UnboundType { get; set; }

        /// <summary>Type of the values in the column: the unbound type, else the type of the bound property in the first row.</summary>
        public Type FieldType
        {
            get
            {
                switch (UnboundType)
                {
                    case UnboundColumnType.Integer: return typeof(int);
                    case UnboundColumnType.Decimal: return typeof(decimal);
                    case UnboundColumnType.DateTime: return typeof(DateTime);
                    case UnboundColumnType.String: return typeof(string);
                    case UnboundColumnType.Boolean: return typeof(bool);
                    case UnboundColumnType.Object: return typeof(object);
                }
                object row = View?.DataControl?.GetRow(0);
                return (row == null ? null : System.ComponentModel.TypeDescriptor.GetProperties(row).Find(FieldName, false)?.PropertyType) ?? typeof(object);
            }
        }

        public event GridCellValidationEventHandler Validate;

        internal bool RaiseValidate(GridCellValidationEventArgs e)
        {
            Validate?.Invoke(this, e);
            return e.IsValid;
        }
    }

    public abstract class GridColumnBase : ColumnBase
    {
        public static readonly DependencyProperty GroupIndexProperty = DependencyProperty.Register("GroupIndex", typeof(int), typeof(GridColumnBase), new PropertyMetadata(-1));

        public int GroupIndex { get => (int)GetValue(GroupIndexProperty); set => SetValue(GroupIndexProperty, value); }
        public ColumnSortMode SortMode { get; set; }
    }

    public class GridColumn : GridColumnBase
    {
        /// <summary>How many rows best fit measures (-1: all, 0: the header only).</summary>
        public int BestFitMaxRowCount { get; set; } = -1;

        /// <summary>Whether a drag of this one column (to reorder or group) may begin.</summary>
        protected virtual bool CanStartDragSingleColumn => true;
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        private int updateCount;
        private bool changedWhileUpdating;

        /// <summary>Holds back change notifications until the matching EndUpdate, which then tells one reset.</summary>
        public void BeginUpdate() => updateCount++;

        public void EndUpdate()
        {
            if (updateCount == 0 || --updateCount > 0 || !changedWhileUpdating) return;
            changedWhileUpdating = false;
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (updateCount > 0)
            {
                changedWhileUpdating = true;
                return;
            }
            base.OnCollectionChanged(e);
        }

        /// <summary>Replaces the contents with <paramref name="columns"/>.</summary>
        public void Assign(IEnumerable<GridColumn> columns)
        {
            Clear();
            foreach (var column in columns) Add(column);
        }
    }

    [System.Windows.Markup.ContentProperty("Columns")]
    public class GridControlBand : BaseColumn
    {
        private readonly BandRow bandRow = new BandRow();

        public GridControlBand()
        {
            Columns.CollectionChanged += (s, e) =>
            {
                bandRow.Columns.Clear();
                bandRow.Columns.AddRange(Columns);
                foreach (var column in Columns) column.BandRow = bandRow;
            };
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public ObservableCollection<GridControlBand> Bands { get; } = new ObservableCollection<GridControlBand>();
    }

    internal class BandRow
    {
        public List<ColumnBase> Columns { get; } = new List<ColumnBase>();
    }
}
