/*
 * Holds one sourcing option for a part: manufacturer and supplier identifiers with stock, price,
 * lifecycle and update-time data. The setters for the manufacturer and the two part numbers also
 * store normalized copies. Changing the manufacturer or its aliases clears a cached,
 * case-insensitive set of manufacturer names, which is rebuilt on the next read. Update, CopyFrom
 * and CopyTo all route into Assign, and equality and hashing are both delegated to one shared
 * comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Options;

namespace Melnotro.BOM.Catalog
{
    public class BomPartChoice : IBomPartChoice
    {
        private const int UnknownAvailableQuantity = -100;

        #region Member Variables  

        private string manufacturer;

        private string manufacturerNormalized;

        private string manufacturerPartNo;

        private string manufacturerPartNoNormalized;

        private string supplierPartNo;

        private string supplierPartNoNormalized;

        private readonly List<IBomPriceBreak> priceBreak = new List<IBomPriceBreak>();

        /// <summary>
        /// Lazily built cache behind ManufacturerNames, where null means it must be rebuilt; every
        /// read and write of it happens under manufacturerNamesLockObj.
        /// </summary>
        private ISet<string> manufacturerNames;

        private readonly object manufacturerNamesLockObj = new object();

        private IEnumerable<string> manufacturerAliases = Enumerable.Empty<string>(); 

        private string lastUpdated;

        #endregion

        #region Public Properties

        public string Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                // The cached name set holds both the raw and the normalized name, so it is dropped
                // after the normalized form is recomputed.
                manufacturerNormalized = NormalizationUtils.NormalizeCompanyName(manufacturer).Intern();

                InvalidateManufacturerNames();
            }
        }

        public IEnumerable<string> ManufacturerAliases
        {
            get { return manufacturerAliases; }
            set
            {
                // The sequence is stored as given and enumerated only when ManufacturerNames is
                // next rebuilt, so a lazy query assigned here runs at that later point.
                manufacturerAliases = value;
                
                InvalidateManufacturerNames();
            }
        }

        public string ManufacturerPartNo
        {
            get { return manufacturerPartNo; }
            set
            {
                manufacturerPartNo = value;
                manufacturerPartNoNormalized = NormalizationUtils.NormalizePartNumber(manufacturerPartNo).Intern();
            }
        }

        public string Supplier { get; set; }

        public string SupplierPartNo
        {
            get { return supplierPartNo; }
            set
            {
                supplierPartNo = value;
                supplierPartNoNormalized = NormalizationUtils.NormalizePartNumber(supplierPartNo).Intern();
            }
        }

        public string SupplierSource { get; set; }

        public int SupplierPosition { get; set; }

        public string Description { get; set; }

        public string ProviderName { get; set; }

        public string ProviderGuid { get; set; }

        public int AvailableQuantity { get; set; }

        public double BestUnitPrice { get; set; }

        public string Currency { get; set; }

        public BomLifecycleStatusId LifecycleStatusId { get; set; }

        public virtual string LifecycleStatus { get; set; }

        public string SupplierUrl { get; set; }

        public string ProductPhotoUrl { get; set; }

        public DateTime? LastUpdatedAt { get; set; }

        public string LastUpdated
        {
            // When LastUpdatedAt has a value, the stored text is ignored and a relative phrase is
            // computed on every read; otherwise the string given to the setter is returned.
            get { return LastUpdatedAt.HasValue ? GetLastUpdatedSince(LastUpdatedAt) : lastUpdated; }
            set { lastUpdated = value; }
        }

        public int? VaultRank { get; set; }

        public string ManufacturerPackaging { get; set; }

        public string SupplierPackaging { get; set; }

        public IEnumerable<string> Datasheets { get; set; } = Enumerable.Empty<string>();

        public IParameterList Parameters { get; } = new ParameterList();

        public IList<IBomPriceBreak> PriceBreak
        {
            get { return priceBreak; }
        }

        #endregion

        #region IPartChoice interface

        public virtual void Update(IBomPartChoice partChoice)
        {
            CopyFrom(partChoice);
        }

        public ISet<string> ManufacturerNames
        {
            get
            {
                // Building and clearing the cache are serialized on this lock. The set returned is
                // the cached instance itself, not a copy, and it stays in use until Manufacturer
                // or ManufacturerAliases changes.
                lock (manufacturerNamesLockObj)
                {
                    if (manufacturerNames == null)
                    {
                        // Entries compare ignoring case, so an alias "ACME" and a manufacturer
                        // "acme" end up as one entry; blank manufacturer values are not added.
                        manufacturerNames = new HashSet<string>(manufacturerAliases, StringComparer.OrdinalIgnoreCase);

                        if (!string.IsNullOrWhiteSpace(manufacturer))
                        {
                            manufacturerNames.Add(manufacturer);
                        }
                        if (!string.IsNullOrWhiteSpace(manufacturerNormalized))
                        {
                            manufacturerNames.Add(manufacturerNormalized);
                        }
                    }
                    return manufacturerNames;
                }
            }
        }

        public string ManufacturerNormalized
        {
            get { return manufacturerNormalized; }
        }

        public string ManufacturerPartNoNormalized
        {
            get { return manufacturerPartNoNormalized; }
        }

        public string SupplierPartNoNormalized
        {
            get { return supplierPartNoNormalized; }
        }


        #endregion

        #region ICopyable interface

        /// <summary>
        /// Values go through the setters, so the normalized fields are recomputed and the name
        /// cache is cleared. If the source has LastUpdatedAt, its LastUpdated getter yields
        /// computed text, which is stored here but hidden behind the copied date; if it has none,
        /// its raw text carries over. Datasheets and aliases end up referring to the source's own
        /// sequences.
        /// </summary>
        public void Assign(IBomPartChoice other)
        {
            Manufacturer = other.Manufacturer;
            ManufacturerAliases = other.ManufacturerAliases;
            ManufacturerPartNo = other.ManufacturerPartNo;
            Supplier = other.Supplier;
            SupplierPartNo = other.SupplierPartNo;
            SupplierSource = other.SupplierSource;
            SupplierPosition = other.SupplierPosition;
            SupplierPackaging = other.SupplierPackaging;
            Description = other.Description;
            ProviderName = other.ProviderName;
            ProviderGuid = other.ProviderGuid;
            AvailableQuantity = other.AvailableQuantity;
            BestUnitPrice = other.BestUnitPrice;
            Currency = other.Currency;
            LifecycleStatusId = other.LifecycleStatusId;
            LifecycleStatus = other.LifecycleStatus;
            SupplierUrl = other.SupplierUrl;
            ProductPhotoUrl = other.ProductPhotoUrl;
            ManufacturerPackaging = other.ManufacturerPackaging;
            LastUpdatedAt = other.LastUpdatedAt;
            LastUpdated = other.LastUpdated;
            VaultRank = other.VaultRank;
            Datasheets = other.Datasheets;
            Parameters.SetParameters(other.Parameters, overwriteExisting: true);
            // The source's price breaks are passed on sorted by ascending Quantity, so breaks at
            // 100, 1 and 10 arrive as 1, 10, 100.
            PriceBreak.Assign(other.PriceBreak.OrderBy(pb => pb.Quantity));
        }

        public void CopyFrom(IBomPartChoice source)
        {
            Assign(source);
        }

        public void CopyTo(IBomPartChoice destination)
        {
            // This runs the copy in the opposite direction to CopyFrom: the destination's Assign
            // is called with this instance as the source.
            destination.AsCopyable().Assign(this);
        }

        #endregion

        private void InvalidateManufacturerNames()
        {
            lock (manufacturerNamesLockObj)
            {
                manufacturerNames = null;
            }
        }

        #region IEqautable Implementation

        bool IEquatable<IBomPartChoice>.Equals(IBomPartChoice other)
        {
            return EqualityComparer.Equals(this, other);
        }

        public override bool Equals(object other)
        {
            // An object that is not an IBomPartChoice reaches the comparer as null; GetHashCode
            // uses the same comparer so that the two stay consistent.
            return EqualityComparer.Equals(this, other as IBomPartChoice);
        }

        public override int GetHashCode()
        {
            return EqualityComparer.GetHashCode(this);
        }

        #endregion

        private IEqualityComparer<IBomPartChoice> EqualityComparer
        {
            get { return BomPartChoiceEqualityComparer.Default; }
        }

        private string GetLastUpdatedSince(DateTime? date)
        {
            if (!date.HasValue)
            {
                return string.Empty;
            }

            const string days = "days";
            const string day = "day";
            const string months = "months";
            const string year = "year";
            const string years = "years";
            const string currentMonth = "today";
            const string yesterday = "yesterday";

            // Elapsed time is taken against UTC now and rounded to whole days. For example, 0.4
            // days gives "Updated today" and 1.6 days rounds to 2 and falls through to the day
            // count; a future date gives a negative count and also reads as today.
            var daysSince = Math.Round((DateTime.UtcNow - date.Value).TotalDays);
            if (daysSince < 1)
            {
                return "Updated " + currentMonth;
            }
            else if (daysSince < 2)
            {
                return "Updated " + yesterday;
            }
            else if (daysSince < 60)
            {
                string ending = daysSince.ToString();
                // The last digit of the count picks the unit: any digit other than 1 gives the
                // plural, so 45 gives "Updated 45 days ago".
                bool usePlural = ending[ending.Length - 1] != '1' || (daysSince >= 21 && ending[ending.Length - 2] == '1');
                return "Updated " + ending + (usePlural ? " " + days : " " + day) + " ago";
            }
            // From 60 days on, the count is in rounded 30-day months and is at least 2, so the
            // unit is always plural; 90 days gives "Updated 3 months ago".
            var monthsSince = Math.Round(daysSince / 30);
            if (monthsSince < 12)
            {
                return "Updated " + monthsSince + " " + months + " ago";
            }
            else
            {
                // Once months round to 12, from 345 days (11.5 rounds to even 12), the count
                // switches to 365-day years: 345 days gives "Updated 1 year ago" and 730 gives
                // "Updated 2 years ago".
                var yearsSince = Math.Round(daysSince / 365);
                string ending = yearsSince.ToString();
                bool usePlural = ending[ending.Length - 1] != '1' || (yearsSince >= 21 && ending[ending.Length - 2] == '1');
                return "Updated " + ending + (usePlural ? " " + years : " " + year) + " ago";
            }
        }
    }
}
