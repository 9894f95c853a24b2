/*
 * Null-safe accessors that expose a supply chain's PartManager through narrower interfaces. A null
 * supply chain gives null from each method. Otherwise each method returns the same PartManager
 * object, typed as supplier part manager, part search, suggestions search, alternatives search or
 * part categories.
 */
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;

namespace Melnotro.Edp.SupplyChain.Contracts
{
    public static class SupplyChainExtensions
    {
        /// <summary>
        /// The implicit conversions mean PartManager's declared type implements all five
        /// interfaces, so callers holding different views share one object.
        /// </summary>
        public static ISupplierPartManager GetSupplierPartManager(this ISupplyChain supplyChain)
        {
            if (supplyChain == null)
            {
                return null;
            }

            return supplyChain.PartManager;
        }

        public static IPartSearch GetPartSearchManager(this ISupplyChain supplyChain)
        {
            if (supplyChain == null)
            {
                return null;
            }

            return supplyChain.PartManager;
        }

        public static ISuggestionsSearch GetSuggestionsSearchManager(this ISupplyChain supplyChain)
        {
            if (supplyChain == null)
            {
                return null;
            }

            return supplyChain.PartManager;
        }

        public static IAlternativesSearch GetAlternativesSearchManager(this ISupplyChain supplyChain)
        {
            if (supplyChain == null)
            {
                return null;
            }

            return supplyChain.PartManager;
        }

        public static IHasPartCategories GetPartCategoriesManager(this ISupplyChain supplyChain)
        {
            if (supplyChain == null)
            {
                return null;
            }

            return supplyChain.PartManager;
        }
    }
}
