/*
 * Orders part choices for display. CompareTo tries each key in turn until two priorities differ:
 * rank first, then lifecycle status, price, stock, and finally manufacturer name.
 */
namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    using System;

    using Melnotro.Edp.SupplyChain.Contracts.Dto;

    public partial class PartChoicePriority : IComparable
    {
        private readonly int rank;

        // smaller value, higher priority
        private readonly ManufacturerLifecycleStatusId lifecycleStatus;

        private readonly double price;

        private readonly double stock;

        private readonly string manufacturerName;

        public PartChoicePriority(int rank, ManufacturerLifecycleStatusId lifecycleStatus, double price, double stock, string manufacturerName)
        {
            this.rank = rank;
            this.lifecycleStatus = lifecycleStatus;
            this.price = price;
            this.stock = stock;
            this.manufacturerName = manufacturerName;
        }

        public int CompareTo(object obj)
        {
            var p = obj as PartChoicePriority;

            if (p == null)
            {
                // Any object that is not a PartChoicePriority, including null, makes this instance
                // compare greater.
                return 1;
            }

            if (this.rank != p.rank)
            {
                // Ascending, so a rank of 1 sorts before a rank of 2.
                return this.rank.CompareTo(p.rank);
            }

            if (this.lifecycleStatus != p.lifecycleStatus)
            {
                // The lifecycle ordering itself lives in the rest of this partial class.
                return this.CompareLifecycleStatus(p.lifecycleStatus);
            }

            // higher the better. normally, price is never equal.
            if (this.price != p.price)
            {
                // The arguments are reversed: with prices 5.0 and 3.0, 3.0.CompareTo(5.0) is -1,
                // so the 5.0 choice sorts first.
                return p.price.CompareTo(this.price);
            }

            // lower the better. normally, stock is never equal, but ok as well.
            if (this.stock != p.stock)
            {
                return this.stock.CompareTo(p.stock);
            }

            // Ordinal culture-aware string comparison decides only when every other key is equal.
            return this.manufacturerName.CompareTo(p.manufacturerName);
        }
    }
}
