using System.Collections.Generic;

namespace Melnotro.Edp.PartSource.Melnotro.Settings
{
    /// <summary>
    /// A stock/price location in the user's order. Two entries are the same location when their
    /// ids match; LocationOrderComparer also compares order and state.
    /// </summary>
    public class LocationOrder
    {
        public int Id { get; set; }

        public string LocationName { get; set; }

        public int Order { get; set; }

        public bool Enabled { get; set; }

        public override bool Equals(object obj)
        {
            return obj is LocationOrder other && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }
    }

    /// <summary>
    /// A currency in the user's order; the same currency when the codes match.
    /// </summary>
    public class CurrencyOrder
    {
        public string CurrencyCode { get; set; }

        public int Order { get; set; }

        public bool Enabled { get; set; }

        public override bool Equals(object obj)
        {
            return obj is CurrencyOrder other && other.CurrencyCode == CurrencyCode;
        }

        public override int GetHashCode()
        {
            return CurrencyCode?.GetHashCode() ?? 0;
        }
    }

    public class LocationOrderComparer : IEqualityComparer<LocationOrder>
    {
        public bool Equals(LocationOrder x, LocationOrder y)
        {
            if (x == null || y == null)
            {
                return x == y;
            }

            return x.Id == y.Id && x.Order == y.Order && x.Enabled == y.Enabled;
        }

        public int GetHashCode(LocationOrder obj)
        {
            return obj?.Id ?? 0;
        }
    }

    public class CurrencyOrderComparer : IEqualityComparer<CurrencyOrder>
    {
        public bool Equals(CurrencyOrder x, CurrencyOrder y)
        {
            if (x == null || y == null)
            {
                return x == y;
            }

            return x.CurrencyCode == y.CurrencyCode && x.Order == y.Order && x.Enabled == y.Enabled;
        }

        public int GetHashCode(CurrencyOrder obj)
        {
            return obj?.CurrencyCode?.GetHashCode() ?? 0;
        }
    }
}
