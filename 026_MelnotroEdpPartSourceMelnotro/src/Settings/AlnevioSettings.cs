using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Alnevio.Dto;

namespace Melnotro.Edp.PartSource.Melnotro.Settings
{
    /// <summary>
    /// Known locations, currencies and suppliers of the part data service. Locations and currencies
    /// come as new objects on each read, since preferences renumber them; suppliers are read from
    /// the service once.
    /// </summary>
    public static class AlnevioSettings
    {
        private static readonly string[] Locations = { "United States", "Europe", "United Kingdom", "Asia", "China", "Japan", "India" };

        private static readonly string[] Currencies = { "USD", "EUR", "GBP", "CHF", "CNY", "SGD", "JPY", "INR", "HKD", "KRW" };

        private static readonly Lazy<List<Supplier>> Suppliers = new Lazy<List<Supplier>>(
            () => SearchManager.Alnevio.Client.GetAllSuppliers(new RequestSuppliers()), System.Threading.LazyThreadSafetyMode.PublicationOnly);

        public static IReadOnlyCollection<LocationOrder> AllLocations =>
            Locations.Select((name, i) => new LocationOrder { Id = i + 1, LocationName = name, Order = i, Enabled = true }).ToList();

        public static IReadOnlyCollection<CurrencyOrder> AllCurrencies =>
            Currencies.Select((code, i) => new CurrencyOrder { CurrencyCode = code, Order = i, Enabled = true }).ToList();

        public static IReadOnlyCollection<LocationOrder> DefaultLocations => AllLocations;

        public static IReadOnlyCollection<CurrencyOrder> DefaultCurrencies => AllCurrencies;

        public static IReadOnlyCollection<Supplier> AllSuppliers => Suppliers.Value;

        /// <summary>
        /// The preferred suppliers.
        /// </summary>
        public static IReadOnlyCollection<Supplier> DefaultSuppliers => AllSuppliers.Where(s => s.IsPreferred).ToList();

        /// <summary>
        /// Supplier name to the other names the supplier is known by.
        /// </summary>
        public static IDictionary<string, List<string>> AllSupplierAliases =>
            AllSuppliers.Where(s => s.SupName != null && s.Aliases != null)
                        .GroupBy(s => s.SupName)
                        .ToDictionary(g => g.Key, g => g.SelectMany(s => s.Aliases).ToList());
    }

    public static class AlnevioSupplierLocation
    {
        /// <summary>
        /// Orders the supplier's locations by the user's enabled locations; locations the user has
        /// disabled are dropped and locations the user does not list come last, in their own order.
        /// </summary>
        public static IEnumerable<string> GetSupplierLocationsOrderByUserPreferences(List<string> supplierLocations, IEnumerable<LocationOrder> userLocationsOrder)
        {
            var order = (userLocationsOrder ?? Enumerable.Empty<LocationOrder>())
                .Where(l => l.LocationName != null)
                .GroupBy(l => l.LocationName, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

            var known = supplierLocations.Where(l => order.TryGetValue(l, out var o) && o.Enabled).OrderBy(l => order[l].Order);
            var unknown = supplierLocations.Where(l => !order.ContainsKey(l));
            return known.Concat(unknown).ToList();
        }
    }
}
