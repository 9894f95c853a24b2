/*
 * Converts supplier lifecycle IDs to display text, and integers to IDs. Both directions fall back
 * to tslsUnknown for anything they cannot map. GetDisplayName is an extension method over a fixed
 * lookup table, while the GetIDFromInt overloads replace null or out-of-range input before
 * casting.
 */
using System;
using System.Collections.Generic;
using RT_Supplier;

namespace PartCatalog
{
    public static class SupplierLifecycleStatusHelper
    {
        /// <summary>
        /// Any ID missing from this table is shown with the tslsUnknown text, so that entry must
        /// remain here for the fallback lookup to succeed.
        /// </summary>
        private static readonly Dictionary<TSupplierLifecycleStatusID, string> lifecycleStatusDisplayName =
            new Dictionary<TSupplierLifecycleStatusID, string>
            {
                { TSupplierLifecycleStatusID.tslsUnknown,               "Unknown" },
                { TSupplierLifecycleStatusID.tslsNewProduct,            "New Product" },
                { TSupplierLifecycleStatusID.tslsVolumeProduction,      "Volume Production" },
                { TSupplierLifecycleStatusID.tslsNotRecForNewDesign,    "Not Recommended for New Design" },
                { TSupplierLifecycleStatusID.tslsEOL,                   "End of Life" },
                { TSupplierLifecycleStatusID.tslsObsolete,              "Obsolete" },
            };

        public static string GetDisplayName(this TSupplierLifecycleStatusID lifecycleStatusID)
        {
            string lifecycleStatus;
            if (!lifecycleStatusDisplayName.TryGetValue(lifecycleStatusID, out lifecycleStatus))
            {
                return lifecycleStatusDisplayName[TSupplierLifecycleStatusID.tslsUnknown];
            }
            return lifecycleStatus;
        }

        public static TSupplierLifecycleStatusID GetIDFromInt(int lifecycleStatusID)
        {
            // The upper bound is the count of enum names minus one, so the check treats valid IDs
            // as 0 through that count minus one. Example: -1 fails the check and is replaced by
            // (int)tslsUnknown.
            int max = Enum.GetNames(typeof(TSupplierLifecycleStatusID)).Length - 1;
            if (lifecycleStatusID < 0 || lifecycleStatusID > max)
            {
                lifecycleStatusID = (int)TSupplierLifecycleStatusID.tslsUnknown;
            }
            // After the range check, the value is narrowed through byte before the enum cast.
            return (TSupplierLifecycleStatusID)(byte)lifecycleStatusID;
        }

        /// <summary>
        /// A null argument is replaced by tslsUnknown's integer value and then goes through the
        /// same range check in the int overload.
        /// </summary>
        public static TSupplierLifecycleStatusID GetIDFromInt(int? lifecycleStatusID)
        {
            return GetIDFromInt(lifecycleStatusID ?? (int)TSupplierLifecycleStatusID.tslsUnknown);
        }
    }
}
