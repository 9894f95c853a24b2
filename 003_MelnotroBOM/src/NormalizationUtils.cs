using System.Collections.Generic;
using Alnevio.Cloud.Utilities;

namespace Melnotro.BOM
{
    /// <summary>Utilities for BOM attribute normalization.</summary>
    public static class NormalizationUtils
    {
        /// <summary>Normalizes a manufacturer name by trimming the business entity.</summary>
        /// <param name="manufacturer">The name of the manufacturer. Can be null or empty.</param>
        /// <return>The normalized manufacturer name or <see LANGUAGE="C#">null</see> if the name is null.</return>
        public static string NormalizeCompanyName(string manufacturer)
        {
            return TrimBusinessEntity.fn_TrimBusinessEntity(manufacturer);
        }

        /// <summary>Normalizes a part number by removing undesired characters.</summary>
        /// <param name="partNumber">The part number to normalize.</param>
        /// <return>The normalized part number or <see LANGUAGE="C#">null</see> if the part number is <see LANGUAGE="C#">null</see>.</return>
        public static string NormalizePartNumber(string partNumber)
        {
            // Handle empty part no differently
            if(string.IsNullOrEmpty(partNumber))
                return partNumber;

            // Each listed string is removed wherever it occurs, so "AB-12/3 X" becomes "AB123X";
            // removal is ordinal and case-sensitive, and letters and digits are always kept.
            CharsToRemoveFromPartNo.ForEach(s => partNumber = partNumber.Replace(s, ""));

            return partNumber;
        }

        /// <summary>
        /// Order does not matter here because no listed string can be created by removing another;
        /// a string added later must keep that true.
        /// </summary>
        private static readonly IEnumerable<string> CharsToRemoveFromPartNo = new[] { "-", "/", "%", "_", " " };
    } //NormalizationUtils
}
