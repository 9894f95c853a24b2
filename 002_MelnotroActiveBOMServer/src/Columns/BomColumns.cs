using System;
using System.Windows.Data;
using Melnotro.ActiveBOM.Server.Columns.Core;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.BOM;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.BOM.Schema;
using Melnotro.Controls.Wpf;

namespace Melnotro.ActiveBOM.Server.Columns
{
    /// <summary>
    /// A column of the Active BOM grid. Its header is the user's alias when there is one (kept by
    /// the column set), else its default header.
    /// </summary>
    public abstract class BomColumn : NotifyPropertyChangedBase, IColumn
    {
        private string alias;
        private string parentHeader;
        private double? width;

        protected BomColumn(BomColumnsSetup columnsSetup)
        {
            ColumnsSetup = columnsSetup;
        }

        public BomColumnsSetup ColumnsSetup { get; }

        /// <summary>The name the column is stored under in the BOM document's options.</summary>
        public abstract string IdName { get; }

        public abstract string DefaultHeader { get; }

        public string Header => string.IsNullOrEmpty(Alias) ? DefaultHeader : Alias;

        public string Alias
        {
            get
            {
                if (ColumnsSetup != null && ColumnsSetup.TryGetAlias(this, out var stored))
                    return stored;
                return alias;
            }
            set
            {
                alias = value;
                ColumnsSetup?.SetAlias(this, value);
                OnPropertyChanged(nameof(Alias));
                OnPropertyChanged(nameof(Header));
            }
        }

        public string ParentHeader { get => parentHeader; set => Set(ref parentHeader, value); }

        public virtual bool PreventSplittingParent => false;

        public abstract string FiledName { get; }

        public abstract Binding CreateDataSource();

        public virtual ColumnContentType ContentType => ColumnContentType.Misc;

        public virtual string EditMaskRegexp => null;

        public virtual bool IsEditableFor(object row) => false;

        public double? Width { get => width; set => Set(ref width, value); }

        public event EventHandler DataSourceChanged;

        public virtual bool IsCustomColumn => false;

        /// <summary>Whether the BOM has data for the column.</summary>
        public virtual bool IsDataAvailable => true;

        /// <summary>The settings of a special column (solutions, variants, item details); null for the others.</summary>
        public IColumnSettingsSource SettingSource { get; set; }

        /// <summary>A special column may be hidden though chosen, e.g. a lifecycle column without its parameter.</summary>
        public bool CanBeVisible => SettingSource?.GetVisible(this) ?? true;

        /// <summary>Only custom columns can be renamed; for the others the name is fixed.</summary>
        public virtual void Rename(string name)
        {
        }

        public virtual BomColumnSource GetSource() => BomColumnSource.Generated;

        protected void OnDataSourceChanged()
        {
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        public override string ToString() => Header;
    }

    /// <summary>A column with a fixed name and header that shows a property of the row.</summary>
    public class BomBasicColumn : BomColumn
    {
        private readonly string name;
        private readonly string header;

        public BomBasicColumn(BomColumnsSetup columnsSetup, string name, string header) : base(columnsSetup)
        {
            this.name = name;
            this.header = header;
        }

        public override string IdName => name;
        public override string DefaultHeader => header;
        public override string FiledName => name;
        public override Binding CreateDataSource() => new Binding(name);
    }

    /// <summary>A column that shows a parameter of the BOM lines.</summary>
    public abstract class BomParameterBasedColumn : BomColumn
    {
        private string parameterName;

        protected BomParameterBasedColumn(BomColumnsSetup columnsSetup, string parameterName) : base(columnsSetup)
        {
            this.parameterName = parameterName;
        }

        public BillOfMaterials Bom => ColumnsSetup.Bom;

        public string ParameterName
        {
            get => parameterName;
            protected set
            {
                if (Set(ref parameterName, value))
                {
                    OnPropertyChanged(nameof(Header));
                    OnDataSourceChanged();
                }
            }
        }

        public override string IdName => ParameterName;
        public override string DefaultHeader => ParameterName;
        public override string FiledName => ParameterName;

        public override Binding CreateDataSource() => new Binding("Parameters[" + IndexerBindingConverter.EscapeParameter(ParameterName) + "]");

        public override bool IsDataAvailable => Bom.ParameterByName.ContainsKey(ParameterName);

        public override ColumnContentType ContentType
        {
            get
            {
                if (!Bom.ParameterByName.TryGetValue(ParameterName, out var definition))
                    return ColumnContentType.Misc;
                switch (definition.Type)
                {
                    case BomParameterType.Integer:
                    case BomParameterType.Float:
                        return ParameterName.IndexOf("Price", StringComparison.OrdinalIgnoreCase) >= 0
                               || ParameterName.IndexOf("Subtotal", StringComparison.OrdinalIgnoreCase) >= 0
                            ? ColumnContentType.Money
                            : ColumnContentType.Numbers;
                    default:
                        return ColumnContentType.Misc;
                }
            }
        }

        public override BomColumnSource GetSource()
        {
            if (!Bom.ParameterByName.TryGetValue(ParameterName, out var definition))
                return BomColumnSource.Unknown;
            return definition.Source.ConvertToColumnSource();
        }
    }

    /// <summary>
    /// A parameter column; a custom column is one the user added, whose values are typed in and
    /// whose name can be changed.
    /// </summary>
    public class BomParameterColumn : BomParameterBasedColumn
    {
        public BomParameterColumn(BomColumnsSetup columnsSetup, string parameterName, bool isCustomColumn)
            : base(columnsSetup, parameterName)
        {
            IsCustomColumn = isCustomColumn;
        }

        public override bool IsCustomColumn { get; }

        public override bool IsEditableFor(object row) => IsCustomColumn && row is BomItem item && !item.IsAlternativeItem;

        public override BomColumnSource GetSource() => IsCustomColumn ? BomColumnSource.Custom : base.GetSource();

        /// <summary>A custom column takes the new name, and so does its parameter in the BOM.</summary>
        public override void Rename(string name)
        {
            if (!IsCustomColumn || name == ParameterName)
                return;
            Bom.RenameParameter(ParameterName, name);
            ParameterName = name;
        }
    }

    /// <summary>The line number column: the BOM line's own number, typed in by the user.</summary>
    public class LineNumberColumn : BomColumn
    {
        public LineNumberColumn(BomColumnsSetup columnsSetup) : base(columnsSetup)
        {
        }

        public override string IdName => "Line #";
        public override string DefaultHeader => "Line #";
        public override string FiledName => nameof(BomItem.LineNumber);
        public override Binding CreateDataSource() => new Binding(nameof(BomItem.LineNumber));
        public override bool IsEditableFor(object row) => row is BomItem item && item.Parent == null;
        public override BomColumnSource GetSource() => BomColumnSource.Custom;
    }
}
