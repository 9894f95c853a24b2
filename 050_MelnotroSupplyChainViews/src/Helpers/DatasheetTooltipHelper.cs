using System;

namespace Melnotro.SupplyChain.Views.Helpers
{
    public static class DatasheetTooltipHelper
    {
        /// <summary>
        /// The link's address, without its query, names where the file comes from.
        /// </summary>
        public static string GetTooltip(Uri uri)
        {
            return uri?.GetLeftPart(UriPartial.Path);
        }
    }
}
