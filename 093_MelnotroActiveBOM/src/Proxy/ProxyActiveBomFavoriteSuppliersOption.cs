/*
 * Presents the favorite supplier list to proxy callers as a single '|'-separated string and passes
 * the supplier-order flag straight through.
 */
using System;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM;
using Melnotro.BOM.Proxy;

namespace Melnotro.ActiveBOM.Proxy
{
    internal sealed class ProxyActiveBomFavoriteSuppliersOption : IProxyActiveBomFavoriteSuppliersOption
    {
        private readonly IFavoriteSuppliersOption option;

        public ProxyActiveBomFavoriteSuppliersOption(IFavoriteSuppliersOption option)
        {
            this.option = option;
        }

        public string GetSuppliers()
        {
            return string.Join('|'.ToString(), option.Suppliers);
        }

        public void SetSuppliers(string value)
        {
            // Empty entries are dropped, so "A||B|" becomes ["A", "B"]. The value must not be
            // null, because Split is called on it.
            option.Suppliers = value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public bool GetUseSupplierOrder()
        {
            return option.UseSupplierOrder;
        }

        public void SetUseSupplierOrder(bool value)
        {
            option.UseSupplierOrder = value;
        }
    }
}
