/*
 * Checks saved per-view-mode filter strings against the current filter syntax, then rewrites or
 * clears them. EnsureFiltersAreValid walks every view mode, passes each stored string through
 * TryMakeValid and writes the outcome back into the options. TryMakeValid first rewrites legacy
 * parameter paths, then tries the BOM parser. On failure it falls back to DevExpress parsing and
 * reserialises the result into the BOM syntax. IsValidFilter is a lighter check that relies on
 * DevExpress parsing alone.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Common.UI.Utils;

namespace Melnotro.BOM.Common.UI.ViewModels
{
    public static class FilterCompatibility
    {
        public enum FilterState
        {
            Ok,
            Discarded,
            /// <summary>
            /// Valid shares Ok's value, so either name compares equal to the result.
            /// </summary>
            Valid = Ok
        }

        /// <summary>
        /// Check that all the filters contained in options
        /// are supported by the current application.
        /// If any of these filters is not supported, discard it,
        /// then notify the caller.
        /// </summary>
        /// <returns>Indicate if the current filter is valid</returns>
        public static FilterState EnsureFiltersAreValid(IBomSet options, out string[] failReasons)
        {
            // Collects one reason for each view mode whose filter had to be cleared.
            var failedCollector = new List<string>();

            // Iterate over every filterString in options
            foreach (ActiveBomViewMode viewMode in Enum.GetValues(typeof(ActiveBomViewMode)))
            {
                string filter;
                // View modes with no stored filter are skipped and not added to the dictionary.
                if (!options.FilterStrings.TryGetValue(viewMode, out filter))
                    continue;

                string validFilter, failReason;
                var success = TryMakeValid(filter, out validFilter, out failReason);
                if (!success)
                    failedCollector.Add(failReason);
                // Written back with the legacy path rewrite when the check succeeded; an unsupported
                // filter is cleared.
                options.FilterStrings[viewMode] = success ? validFilter : string.Empty;
            }

            failReasons = failedCollector.ToArray();
            // One failed view mode makes the overall result Discarded, even though the other modes
            // were kept.
            if (failedCollector.Count > 0)
                return FilterState.Discarded;

            return FilterState.Ok;
        }

        public static bool TryMakeValid(string filterString, out string validFilter, out string failReason)
        {
            failReason = null;
            validFilter = AdaptLegacyFormat(filterString);
            // Blank filters, including null input, count as valid, and validFilter is returned as
            // is, possibly null.
            if (string.IsNullOrWhiteSpace(validFilter))
                return true;
            
            try
            {
                // Only whether the BOM parser throws matters; the resulting criteria are discarded
                // and validFilter keeps the adapted text.
                DevExConvertFilter.FromStringToCriteria(validFilter);
                return true;
            }
            catch (Exception)
            {
                failReason = "Most likely the filter was composed in a previous version of the software and is not supported in current one.";
                // Fallback for text that DevExpress can parse but the BOM parser cannot. TryParse
                // returns null when DevExpress cannot parse it either.
                var criteria = DevExpress.Data.Filtering.CriteriaOperator.TryParse(validFilter);
                if (ReferenceEquals(criteria, null))
                    return false;

                var functionOperator = criteria as DevExpress.Data.Filtering.FunctionOperator;
                // A top-level custom function is rejected at once. Nested custom functions other
                // than the Like encoding fail later, inside FromCriteriaToString.
                if (criteria is DevExpress.Data.Filtering.FunctionOperator && functionOperator.OperatorType == DevExpress.Data.Filtering.FunctionOperatorType.Custom)
                    return false;

                try
                {
                    // Cleared before reserialising so that a successful conversion reports no
                    // reason.
                    failReason = null;
                    validFilter = DevExConvertFilter.FromCriteriaToString(criteria);
                    return true;
                }
                catch (Exception exc)
                {
                    // Because failReason was cleared above, the reported reason becomes a newline
                    // followed by the exception message.
                    failReason += "\n" + exc.Message;
                    return false;
                }
            }
        }

        public static bool IsValidFilter(string filterString)
        {
            // Unlike TryMakeValid, only null or empty strings pass here: whitespace goes to the
            // parser, and legacy paths are not rewritten first.
            if (string.IsNullOrEmpty(filterString))
                return true;

            var criteria = DevExpress.Data.Filtering.CriteriaOperator.TryParse(filterString);
            if (ReferenceEquals(criteria, null))
                return false;

            var functionOperator = criteria as DevExpress.Data.Filtering.FunctionOperator;
            if (criteria is DevExpress.Data.Filtering.FunctionOperator
                && functionOperator.OperatorType == DevExpress.Data.Filtering.FunctionOperatorType.Custom)
                return false;

            return true;
        }

        /// <summary>
        /// Replace legacy use of "RowData.Row.BomItem.Parameters" with the new "Parameters".
        /// Otherwise, we cannot evaluate the expression.
        /// </summary>
        private static string AdaptLegacyFormat(string filterString)
        {
            if (filterString == null)
                return null;

            // The lazy group captures everything up to the first closing bracket. Example:
            // [RowData.Row.BomItem.Parameters[Qty\]] > 5 matches with group Qty\, the trailing
            // backslash is trimmed, and the text becomes [Qty] > 5.
            const string expression = @"RowData.Row.BomItem.Parameters\[(.*?)\]";
            var matches = Regex.Matches(filterString, expression);
            var result = filterString.Clone() as string;
            for (int i = 0; i < matches.Count; i++)
            {
                var cleaned = matches[i].Groups[1].Value.TrimEnd(@"\");
                // Replace swaps every occurrence of the matched text, so repeated references are
                // all rewritten by the first match and later identical matches change nothing.
                result = result.Replace(matches[i].Value, cleaned);
            }

            return result;
        }

        /// <summary>
        /// Removes the suffix at most once, unlike a character-based trim that would strip repeats.
        /// A null input or suffix returns the input unchanged.
        /// </summary>
        private static string TrimEnd(this string input, string suffixToRemove)
        {
            return input != null && suffixToRemove != null && input.EndsWith(suffixToRemove) 
                ? input.Substring(0, input.Length - suffixToRemove.Length) 
                : input;
        }
    }
}
