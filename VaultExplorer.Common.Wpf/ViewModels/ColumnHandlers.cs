namespace VaultExplorer.Common.Wpf.Interfaces
{
    /// <summary>Gets (isGetData) or sets the value of an unbound grid column's cell; false leaves it to the grid.</summary>
    public interface ICustomUnboundColumnDataHandler
    {
        bool Handled(object model, string fieldName, int rowIndex, bool isGetData, ref object value);
    }

    /// <summary>Gives the text a cell shows for its value; false keeps the grid's text.</summary>
    public interface ICustomColumnDisplayTextProvider
    {
        bool TryGetDisplayText(object model, string fieldName, int rowIndex, object value, ref string displayText);
    }

    /// <summary>Turns a decimal column's filter value into the value it compares; false leaves the filter as is.</summary>
    public interface IDecimalColumnFilterDataHandler
    {
        bool IsHandled(string fieldName, ref object displayValue, ref object editValue);
    }
}

namespace VaultExplorer.Common.Wpf.ViewModels.Columns
{
    /// <summary>How a column's cells are read: bound to a row property (Default) or unbound text/decimal values.</summary>
    public enum GridColumnType
    {
        Default,
        Text,
        Decimal
    }

    /// <summary>The narrow first column showing the row's content type icon.</summary>
    public class ContentTypeIconColumnViewModel : ColumnViewModel
    {
    }
}

namespace VaultExplorer.Common.Wpf.ViewModels.Columns
{
    using System.Collections.Generic;

    /// <summary>How a column's filter popup lists its values.</summary>
    public enum GridColumnFilterPopupMode
    {
        Default,
        List,
        CheckedList,
        CheckedListWithCommands
    }

    /// <summary>A column of dates shown in a display format (e.g. "G").</summary>
    public class DateTimeColumnViewModel : ColumnViewModel
    {
        public string DisplayFormat { get; set; }
    }

    /// <summary>Orders visible (or group) indexes with the unset ones (negative) last.</summary>
    public sealed class VisibleIndexComparisonHelper : IComparer<int>
    {
        public static readonly VisibleIndexComparisonHelper Default = new VisibleIndexComparisonHelper();

        public int Compare(int x, int y)
        {
            return (x < 0 ? int.MaxValue : x).CompareTo(y < 0 ? int.MaxValue : y);
        }
    }
}
