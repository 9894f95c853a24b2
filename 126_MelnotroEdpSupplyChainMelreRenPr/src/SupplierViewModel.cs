/*
 * Wraps a Supplier as a selectable list row, exposing its ID, name and preferred flag.
 */
using System;
using Melnotro.Alnevio.Dto;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.SupplyChain.MelreRen.Preferences.ViewModels
{
    public class SupplierViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Selection is kept here, not in the Supplier object; PartsProviderViewModel sets it from
        /// the loaded preference.
        /// </summary>
        private Boolean enabled;

        public SupplierViewModel(Supplier supplier)
        {
            Supplier = supplier;
        }

        public Supplier Supplier { get; }

        public Int64 SupId => Supplier.SupId;

        public String SupplierName => Supplier.SupName;

        public Boolean IsPreferred => Supplier.IsPreferred;

        public Boolean Enabled
        {
            get => enabled;
            set => Set(ref enabled, value, nameof(Enabled));
        }
    }
}
