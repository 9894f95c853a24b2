using System;
using Melnotro.ActiveBOM.Server.Columns;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.Controls.Wpf;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    /// <summary>The grid of the Active BOM document: its lines and the columns set up for them.</summary>
    public class BomViewModel : NotifyPropertyChangedBase
    {
        public BomViewModel(BillOfMaterials bom)
        {
            Bom = bom;
            Columns = new BomColumnsSetup(this);
        }

        public BillOfMaterials Bom { get; }

        public BomColumnsSetup Columns { get; }
    }

    /// <summary>The totals of the BOM: its lines and the quantity of parts on them.</summary>
    public class BomTotals : NotifyPropertyChangedBase
    {
        private readonly BillOfMaterials bom;

        public BomTotals(BillOfMaterials bom)
        {
            this.bom = bom;
        }

        public int TotalRows { get; private set; }

        public int TotalQuantity { get; private set; }

        public event EventHandler Changed;

        public void Update()
        {
            var totals = bom.Manager.Schema.Totals;
            TotalRows = totals.Get("TotalRows", bom.Items.Count);
            TotalQuantity = totals.Get("TotalQuantity", 0);
            OnPropertyChanged(nameof(TotalRows));
            OnPropertyChanged(nameof(TotalQuantity));
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BomItemParameterChangedEventArgs : EventArgs
    {
        public BomItemParameterChangedEventArgs(string parameter)
        {
            Parameter = parameter;
        }

        public string Parameter { get; }
    }

    /// <summary>
    /// The parameters of a BOM line by name, for the grid's cells. A value typed in is the line's
    /// own (a custom parameter of its catalog item).
    /// </summary>
    public class BomItemParametersBindingAdapter
    {
        private readonly BomItem item;

        public BomItemParametersBindingAdapter(BomItem item)
        {
            this.item = item;
        }

        public event EventHandler<BomItemParameterChangedEventArgs> Changed;

        public object this[string name]
        {
            get => ((IIndexableProperty<string, object>)item.Component.Parameters.Value)[name];
            set
            {
                var text = value?.ToString() ?? string.Empty;
                item.CatalogItem.CustomParameters.Set(name, text);
                item.Component.Parameters.Set<string>(name, text, BomParameterSource.Manual, null);
                Changed?.Invoke(this, new BomItemParameterChangedEventArgs(name));
            }
        }
    }

    /// <summary>One supplier part number to choose for a supply solution.</summary>
    public abstract class SpnChoiceViewModel : NotifyPropertyChangedBase
    {
        public abstract string Text { get; }

        public abstract bool Selected { get; set; }
    }
}
