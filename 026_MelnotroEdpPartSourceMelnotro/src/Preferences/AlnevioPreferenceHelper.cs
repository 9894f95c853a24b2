using Melnotro.Alnevio.Dto;
using Melnotro.Alnevio.System;
using Melnotro.Edp.PartSource.Melnotro.Settings;
using PartSource.Interface.Preference;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.PartSource.Melnotro.Preferences
{
    public static class AlnevioPreferenceHelper
    {
        public static bool IsEqualsSuppliers(IEnumerable<Supplier> x, IEnumerable<Supplier> y)
        {
            return IsEqualsEntitys(x, y, new SupplierComparer());
        }

        public static bool IsEqualsCurrencies(IEnumerable<CurrencyOrder> x, IEnumerable<CurrencyOrder> y)
        {
            return IsEqualsEntitys(x, y, new CurrencyOrderComparer());
        }

        public static bool IsEqualsLocations(IEnumerable<LocationOrder> x, IEnumerable<LocationOrder> y)
        {
            return IsEqualsEntitys(x, y, new LocationOrderComparer());
        }

        static bool IsEqualsEntitys<TEntityType>(IEnumerable<TEntityType> x, IEnumerable<TEntityType> y, IEqualityComparer<TEntityType> comparer)
        {
            var xList = x as IList<TEntityType> ?? x.ToList();
            var yList = y as IList<TEntityType> ?? y.ToList();

            if (xList.Count != yList.Count)
            {
                return false;
            }

            var diffs = xList.Except(yList, comparer);
            return !diffs.Any();
        }
    }
}
