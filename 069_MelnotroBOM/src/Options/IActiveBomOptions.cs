using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Melnotro.BOM;
using Melnotro.BOM.Options;

namespace Melnotro.ActiveBOM.Options
{
    public interface IActiveBomManagerOptions : IBomManagerOptions, ICopyable<IActiveBomManagerOptions>
    {
        bool MultiVariant { get; set; }
        IViewModeColumnSet VisibleColumns { get; }
        ICustomColumnsOption CustomColumns { get; }
        IColumnsAliasesOption ColumnsAliases { get; }
        int SolutionsPerItem { get; set; }
        int SuppliersPerSolution { get; set; }
        IFavoriteSuppliersOption FavoriteSuppliers { get; }
        bool FilterOutRiskySolutions { get; set; }
        DesignatorGroupingType DesignatorGrouping { get; set; }
        IBomCheckOptions CheckOptions { get; }
        ILineNumberingOptions LineNumbering { get; }
        IBomSetOptions BomSets { get; }
        IBomSet ActiveBomSet { get; set; }
        IViewModeFilterSet Filters { get; }
        ActiveBomViewMode ViewMode { get; set; }
    }

    /// <summary>A grid column: parameter name and width (none when not set).</summary>
    public sealed class GridColumnInfo
    {
        public GridColumnInfo(string name, int? width)
        {
            Name = name;
            Width = width;
        }

        public string Name { get; }

        public int? Width { get; }

        /// <summary>The parameter the column shows: its name.</summary>
        public string ColumnParameterName => Name;
    }

    /// <summary>The visible columns of each view mode.</summary>
    public interface IViewModeColumnSet : ICopyable<IViewModeColumnSet>, IExportableImportable<IParameterList>, INotifyPropertyChanged
    {
        IList<GridColumnInfo> this[ActiveBomViewMode viewMode] { get; set; }
        IEnumerable<ActiveBomViewMode> Keys { get; }
    }

    /// <summary>The filter string of each view mode.</summary>
    public interface IViewModeFilterSet : ICopyable<IViewModeFilterSet>, IExportableImportable<IParameterList>, INotifyPropertyChanged
    {
        string this[ActiveBomViewMode key] { get; set; }
        void Clear();
        bool TryGetValue(ActiveBomViewMode key, out string value);
        IEnumerable<ActiveBomViewMode> Keys { get; }
    }

    /// <summary>User-defined columns: name and width (-1: the default width).</summary>
    public interface ICustomColumnsOption : IParameterListOption<int>, ICopyable<ICustomColumnsOption>
    {
    }

    /// <summary>Column captions: parameter name and alias.</summary>
    public interface IColumnsAliasesOption : IParameterListOption<string>, ICopyable<IColumnsAliasesOption>
    {
    }

    /// <summary>The level of each BOM check (by check id); "Off" turns a check off.</summary>
    public interface IBomCheckOptions : IParameterListOption<string>, ICopyable<IBomCheckOptions>
    {
    }

    /// <summary>The suppliers to take part choices from, optionally in this order of preference.</summary>
    public interface IFavoriteSuppliersOption : ICopyable<IFavoriteSuppliersOption>, IExportableImportable<IParameterList>, INotifyPropertyChanged
    {
        IEnumerable<string> Suppliers { get; set; }
        bool UseSupplierOrder { get; set; }
    }

    public interface ILineNumberingOptions : ICopyable<ILineNumberingOptions>, IExportableImportable<IParameterList>, INotifyPropertyChanged
    {
        int? StartValue { get; set; }
        int? Increment { get; set; }
    }

    /// <summary>A named set of BOM view settings (columns, sort order, filters).</summary>
    public interface IBomSet : IExportableImportable<IParameterList>
    {
        string Name { get; }
        ActiveBomViewMode ViewMode { get; }
        List<Tuple<string, ListSortDirection>> SortOrder { get; }
        Dictionary<ActiveBomViewMode, List<KeyValuePair<string, int?>>> Columns { get; }
        Dictionary<ActiveBomViewMode, string> FilterStrings { get; }
        bool ShowNotFitted { get; }
    }

    public interface IBomSetOptions : ICopyable<IBomSetOptions>, INotifyPropertyChanged
    {
        ObservableCollection<IBomSet> Items { get; }
        void RemoveBomSet(IBomSet bomSet);
        void AddNewBomSet(IBomSet bomSet);
        void RemoveBomSetByName(string bomSetName);
    }
}
