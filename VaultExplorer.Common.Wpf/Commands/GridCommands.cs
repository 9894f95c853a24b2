using System;
using System.Windows;
using Melnotro.Controls.Wpf;

namespace VaultExplorer.Common.Wpf.Commands
{
    /// <summary>What a grid event hit: the row's item (null off the rows).</summary>
    public class GridCommandParameterBase
    {
        public object HitItem { get; set; }
    }

    /// <summary>A grid view event with the screen position it happened at.</summary>
    public class GridViewCommandParameter : GridCommandParameterBase
    {
        public Point? ScreenPosition { get; set; }

        public bool InColumnHeader { get; set; }

        public bool InGroupPanel { get; set; }

        /// <summary>The event happened on a data row.</summary>
        public bool InRow { get; set; }
    }

    /// <summary>Data dragged over a view and the effects its source allows.</summary>
    public class DragCommandParameterBase
    {
        public IDataObject Data { get; set; }

        public DragDropEffects AllowedEffects { get; set; }
    }

    /// <summary>Data dropped on a tree list: where it was dropped.</summary>
    public class TreeListViewDragCommandParameter : DragCommandParameterBase
    {
        public GridCommandParameterBase ViewCommandParameter { get; set; }
    }

    /// <summary>A grid event (context menu, selection) handled by the view model.</summary>
    public class GridEventCommand : RelayCommand<GridCommandParameterBase>
    {
        public GridEventCommand(Action<GridCommandParameterBase> execute)
            : base(execute)
        {
        }
    }
}

namespace VaultExplorer.Common.Wpf.Interfaces
{
    /// <summary>Sorts grid rows itself where the default compare would be wrong.</summary>
    public interface ICustomSortHandler
    {
        bool Handled(object item1, object item2, string fieldName, bool ascendingOrder, out int compareResult);
    }
}

namespace VaultExplorer.Common.Wpf.ViewModels.Columns
{
    using Melnotro.Controls.Wpf.ColumnSettings;

    public enum GridColumnSortMode
    {
        Default,
        Value,
        DisplayText,
        Custom
    }


    /// <summary>A column of an explorer grid; columns order by their visible index.</summary>
    public class ColumnViewModel : ColumnVisibilityViewModel, IComparable<ColumnViewModel>
    {
        private GridColumnSortOrder sortOrder;

        public GridColumnSortMode SortMode { get; set; }

        public GridColumnType Type { get; set; }

        public double Width { get; set; } = double.NaN;

        public double MinWidth { get; set; }

        public bool CanMove { get; set; } = true;

        public bool CanResize { get; set; } = true;

        public bool CanGroup { get; set; } = true;

        public bool CanSort { get; set; } = true;

        public bool CanFilter { get; set; } = true;

        public bool AllowBestFit { get; set; } = true;

        /// <summary>False: the filter applies when the filter popup's button is pressed.</summary>
        public bool ImmediateUpdateColumnFilter { get; set; } = true;

        public GridColumnFilterPopupMode FilterPopupMode { get; set; }

        public GridColumnSortOrder SortOrder
        {
            get => sortOrder;
            set => Set(ref sortOrder, value);
        }

        public int CompareTo(ColumnViewModel other) => other == null ? 1 : VisibleIndex.CompareTo(other.VisibleIndex);

        /// <summary>A copy of the column's name and place for the column chooser.</summary>
        public ColumnVisibilityViewModel CloneVisibilityModel()
        {
            return new ColumnVisibilityModel { FieldName = FieldName, Header = Header, VisibleIndex = VisibleIndex, Visible = VisibleIndex >= 0 };
        }
    }

    /// <summary>The column chooser's copy of a column; copies order by their visible index, hidden ones last.</summary>
    public class ColumnVisibilityModel : ColumnVisibilityViewModel, IComparable<ColumnVisibilityModel>, IComparable
    {
        public int CompareTo(object obj) => CompareTo(obj as ColumnVisibilityModel);

        public int CompareTo(ColumnVisibilityModel other)
        {
            if (other == null)
            {
                return 1;
            }
            return (VisibleIndex < 0 ? int.MaxValue : VisibleIndex).CompareTo(other.VisibleIndex < 0 ? int.MaxValue : other.VisibleIndex);
        }
    }

    /// <summary>A column showing its text on one line.</summary>
    public class SingleLineTextColumnViewModel : ColumnViewModel
    {
    }

    /// <summary>A column whose cells use a named template of the view.</summary>
    public class CustomCellTemplateColumnViewModel : ColumnViewModel
    {
        public string CellTemplateName { get; set; }
    }
}
