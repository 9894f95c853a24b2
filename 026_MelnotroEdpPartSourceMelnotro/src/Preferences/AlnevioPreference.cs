using Melnotro.Alnevio.Dto;
using Newtonsoft.Json;
using PartSource.Interface.Preference;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.PartSource.Melnotro.Settings;

namespace Melnotro.Edp.PartSource.Melnotro.Preferences
{
    [JsonObject]
    public class AlnevioPreference : PartSourcePreference, global::Melnotro.Edp.SupplyChain.Contracts.PartProviders.Preferences.IPreference
    {
        public AlnevioPreference()
        {
        }

        [JsonProperty]
        public List<Supplier> SelectedSuppliers { get; set; }

        [JsonProperty]
        public List<CurrencyOrder> OrderedCurrencies { get; set; }

        [JsonProperty]
        public List<LocationOrder> OrderedLocations { get; set; }

        public static AlnevioPreference GetDefaultPreference()
        {
            var preference = new AlnevioPreference
            {
                OrderedLocations = AlnevioSettings.DefaultLocations.ToList(),
                OrderedCurrencies = AlnevioSettings.DefaultCurrencies.ToList(),
                SelectedSuppliers = AlnevioSettings.DefaultSuppliers.ToList()
            };

            return preference;
        }

        public void Assign(AlnevioPreference preference)
        {
            SelectedSuppliers = preference.SelectedSuppliers?.ToList() ?? new List<Supplier>();

            OrderedCurrencies = UpdateOrderedCurrenciesWithNewItems(preference.OrderedCurrencies?.ToList() ?? new List<CurrencyOrder>(),
                                                                    AlnevioSettings.DefaultCurrencies.ToList());

            OrderedLocations = UpdateOrderedLocationsWithNewItems(preference.OrderedLocations?.ToList() ?? new List<LocationOrder>(),
                                                                  AlnevioSettings.DefaultLocations.ToList());
        }

        public List<LocationOrder> GetLocations()
        {
            var orderedLocations = new List<LocationOrder>();

            if (OrderedLocations != null)
            {
                orderedLocations.AddRange(OrderedLocations);
            }

            orderedLocations.AddRange(AlnevioSettings.AllLocations.Except(orderedLocations));
            var orderIndex = 0;

            var result = orderedLocations.OrderBy(l => l.Order).ToList();

            foreach (var location in result)
            {
                location.Order = orderIndex;
                orderIndex++;
            }

            return result;
        }

        public List<CurrencyOrder> GetСurrencies()
        {
            var orderedCurrencies = new List<CurrencyOrder>();

            if (OrderedCurrencies != null)
            {
                orderedCurrencies.AddRange(OrderedCurrencies);
            }

            orderedCurrencies.AddRange(AlnevioSettings.AllCurrencies.Except(orderedCurrencies));
            var orderIndex = 0;

            var result = orderedCurrencies.OrderBy(l => l.Order).ToList();

            foreach (var currency in result)
            {
                currency.Order = orderIndex;
                orderIndex++;
            }

            return result;
        }

        private static List<LocationOrder> UpdateOrderedLocationsWithNewItems(List<LocationOrder> orderedLocations, IReadOnlyCollection<LocationOrder> alnevioLocations)
        {
            if (orderedLocations.Count == alnevioLocations.Count &&
                UnsortedEquals(orderedLocations, alnevioLocations))
            {
                return orderedLocations;
            }

            var result = new List<LocationOrder>();
            var orderIndex = EndOfTheListIndex;

            foreach (var location in alnevioLocations)
            {
                var orderedLocation = orderedLocations.FirstOrDefault(item=> item.Id == location.Id);

                if (orderedLocation != null)
                {
                    location.Order = orderedLocation.Order;
                    location.Enabled = orderedLocation.Enabled;
                }
                else
                {
                    location.Order = orderIndex++;
                    location.Enabled = true;
                }

                result.Add(location);
            }

            orderIndex = 0;

            foreach (var location in result.OrderBy(item=>item.Order))
            {
                location.Order = orderIndex++;
            }

            return result;
        }

        private static List<CurrencyOrder> UpdateOrderedCurrenciesWithNewItems(List<CurrencyOrder> orderedCurrencies, IReadOnlyCollection<CurrencyOrder> alnevioCurrencies)
        {
            if (orderedCurrencies.Count == alnevioCurrencies.Count &&
                UnsortedEquals(orderedCurrencies, alnevioCurrencies))
            {
                return orderedCurrencies;
            }

            var result = new List<CurrencyOrder>();

            var orderIndex = EndOfTheListIndex;

            foreach (var currency in alnevioCurrencies)
            {
                var orderedCurrency = orderedCurrencies.FirstOrDefault(item => item.CurrencyCode == currency.CurrencyCode);

                if (orderedCurrency != null)
                {
                    currency.Order = orderedCurrency.Order;
                    currency.Enabled = orderedCurrency.Enabled;
                }
                else
                {
                    currency.Order = orderIndex++;
                    currency.Enabled = true;
                }

                result.Add(currency);
            }

            orderIndex = 0;

            foreach (var currency in result.OrderBy(item => item.Order))
            {
                currency.Order = orderIndex++;
            }

            return result;
        }

        private static bool UnsortedEquals<T>(IEnumerable<T> left, IEnumerable<T> right)
        {
            var leftHashCounts = new Dictionary<T, int>();

            foreach (var item in left)
            {
                if (leftHashCounts.ContainsKey(item))
                {
                    leftHashCounts[item]++;
                }
                else
                {
                    leftHashCounts.Add(item, 1);
                }
            }

            foreach (var item in right)
            {
                if (leftHashCounts.ContainsKey(item))
                {
                    leftHashCounts[item]--;
                }
                else
                {
                    return false;
                }
            }

            return leftHashCounts.Values.All(c => c == 0);
        }

        private const int EndOfTheListIndex = 1000000;
    }
}
