/*
 * Base class for requests about supplier data.
 */
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts
{
    public abstract class SupplierRequestBase : RequestBase
    {
        /// <summary>
        /// Adds supplier prices and stocks to the base defaults, so every subclass request starts
        /// with both options.
        /// </summary>
        protected override ISet<string> GetDefaultOptions()
        {
            var options = base.GetDefaultOptions();
            options.Add(Dto.Options.IncludeSupplierPrices);
            options.Add(Dto.Options.IncludeSupplierStocks);

            return options;
        }
    }
}
