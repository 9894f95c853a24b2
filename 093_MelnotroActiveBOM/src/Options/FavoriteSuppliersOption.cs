using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Options
{
    /// <summary>The suppliers part choices are taken from, optionally in this order of preference.</summary>
    internal sealed class FavoriteSuppliersOption : NotifyPropertyChanged, IFavoriteSuppliersOption
    {
        private List<string> suppliers = new List<string>();
        private bool useSupplierOrder;

        public IEnumerable<string> Suppliers
        {
            get { return suppliers; }
            set
            {
                var newSuppliers = value?.ToList() ?? new List<string>();
                if (IsCollectionChanged(suppliers, newSuppliers))
                {
                    suppliers = newSuppliers;
                    OnPropertyChanged(nameof(Suppliers));
                }
            }
        }

        public bool UseSupplierOrder
        {
            get { return useSupplierOrder; }
            set { SetField(ref useSupplierOrder, value); }
        }

        public void Assign(IFavoriteSuppliersOption other)
        {
            Suppliers = other.Suppliers;
            UseSupplierOrder = other.UseSupplierOrder;
        }

        public void CopyFrom(IFavoriteSuppliersOption source) => Assign(source);

        public void CopyTo(IFavoriteSuppliersOption destination) => destination.AsCopyable().Assign(this);

        public void ExportTo(IParameterList destination)
        {
            destination.Set(nameof(Suppliers), string.Join(Consts.SubParameterDelimiter.ToString(),
                suppliers.Select(s => s.QuoteIfNeeded(Consts.QuoteChar, Consts.SubParameterDelimiter))));
            destination.Set(nameof(UseSupplierOrder), UseSupplierOrder);
        }

        public void ImportFrom(IParameterList source)
        {
            Suppliers = source.Get(nameof(Suppliers), "").SplitQuoted(Consts.SubParameterDelimiter, Consts.QuoteChar).Where(s => s.Length > 0);
            UseSupplierOrder = source.Get(nameof(UseSupplierOrder), false);
        }
    }
}
