/*
 * Turns ManufacturerLifecycleStatusId values into readable labels through extension methods. A
 * static table maps each of six statuses to a long name. GetDisplayName reads that table and falls
 * back to the Unknown label for any value outside it. GetShortDisplayName returns the same labels
 * except for NRND, which gets a short form.
 */
using System.Collections.Generic;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts.Helpers
{
    public static class LifecycleStatusUtils
    {
        private static readonly Dictionary<ManufacturerLifecycleStatusId, string> LifecycleStatusDisplayName =
            new Dictionary<ManufacturerLifecycleStatusId, string>
            {
                {ManufacturerLifecycleStatusId.Unknown, "Unknown"},
                {ManufacturerLifecycleStatusId.New, "New Product"},
                {ManufacturerLifecycleStatusId.Production, "Volume Production"},
                {ManufacturerLifecycleStatusId.NRND, "Not Recommended for New Design"},
                {ManufacturerLifecycleStatusId.EOL, "End of Life"},
                {ManufacturerLifecycleStatusId.Obsolete, "Obsolete"}
            };

        public static string GetDisplayName(this ManufacturerLifecycleStatusId lifecycleStatusId)
        {
            string displayName;
            // E.g. (ManufacturerLifecycleStatusId)99 is not a key, so the result is "Unknown".
            if (!LifecycleStatusDisplayName.TryGetValue(lifecycleStatusId, out displayName))
            {
                return LifecycleStatusDisplayName[ManufacturerLifecycleStatusId.Unknown];
            }
            return displayName;
        }

        public static string GetShortDisplayName(this ManufacturerLifecycleStatusId lifecycleStatusID)
        {
            switch (lifecycleStatusID)
            {
                case ManufacturerLifecycleStatusId.NRND:
                    return "NRFND";
                // Every status other than NRND gets its long name, including the Unknown fallback.
                default:
                    return lifecycleStatusID.GetDisplayName();
            }
        }
    }
}
