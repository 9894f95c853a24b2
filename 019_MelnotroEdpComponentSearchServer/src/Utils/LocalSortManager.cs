/*
 * Sorts vault search results in memory by a list of sort fields, where each later field only
 * breaks ties left by the earlier ones. Sort starts from a neutral ordering so that every field
 * can be chained with ThenBy or ThenByDescending. SortThen classifies the decoded field name and
 * picks either a numeric key or a culture-aware text key. GetParamValue and GetDoubleParamValue
 * read that key from an item's typed parameters and fall back to its "name=value" strings. Items
 * that are not ALU_SearchItem get an empty string or 0 as their key.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Enums;
using Melnotro.Sdk.DxpAppServer.Contracts.SearchService.DTO.Search.Request;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using ALU_SearchItemBase = Melnotro.Sdk.DxpAppServer.VaultServiceProxy.ALU_SearchItemBase;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
    /// <summary>
    /// Sort manager class. Returns sort data, using DtoSortCategoryItem.
    /// </summary>
    internal class LocalSortManager
    {
        public List<ALU_SearchItemBase> Sort(IEnumerable<ALU_SearchItemBase> items, 
                                             IEnumerable<DtoSortSearchField> searchFields)
        {
            // Materialised once so it can be tested for emptiness and then enumerated; a null
            // searchFields gives null here.
            var sortDescription = searchFields?.ToList();

            // Null items return null even when sort fields are given.
            if (items == null)
                return null;

            // With no sort fields the items come back as a new list in their input order.
            if (sortDescription == null || !sortDescription.Any())
                return items.ToList();

            // Every item gets the same key, so the stable OrderBy keeps the input order while
            // yielding an IOrderedEnumerable. For fields [A asc, B desc] the chain becomes
            // OrderBy(true).ThenBy(A).ThenByDescending(B).
            var itemsToOrderBy = items.OrderBy(m => true);

            foreach (var sort in sortDescription)
            {
                // Each field is appended after the previous ones, so the first field in the list
                // has the highest priority.
                itemsToOrderBy = SortThen(sort, itemsToOrderBy);
            }

            return itemsToOrderBy.ToList();
        }

        private IOrderedEnumerable<ALU_SearchItemBase> SortThen(DtoSortSearchField sortDescription, IOrderedEnumerable<ALU_SearchItemBase> aluSearchItemBases)
        {
            // check sortDescription.Name, if it is null or "<score>" return original items, as if we sort by score.
            if (string.IsNullOrEmpty(sortDescription.Name) || sortDescription.Name == "<score>")
                return aluSearchItemBases;

            // The decoded name, not the raw one, is used both to classify the field and as the
            // fallback key.
            string decodedHrid = ParameterUtils.DecodeVaultParamName(sortDescription.Name);
            string paramHrid;
            string realHrid;

            if (VaultTypedParameterFieldHelper.IsTyped(decodedHrid, out paramHrid, out realHrid))
            {
                // Typed fields sort numerically on the name that IsTyped returns; the lambdas
                // capture this call's paramHrid and only run when Sort calls ToList.
                aluSearchItemBases = sortDescription.Order == DtoSortOrder.Asc ? aluSearchItemBases.ThenBy(m => GetDoubleParamValue(m, paramHrid)) : aluSearchItemBases.ThenByDescending(m => GetDoubleParamValue(m, paramHrid));
            }
            else
            if (VaultTypedParameterFieldHelper.IsText(decodedHrid, out paramHrid))
            {
                // Text fields compare their string values with the current culture.
                aluSearchItemBases = sortDescription.Order == DtoSortOrder.Asc ? 
                    aluSearchItemBases.ThenBy(m => GetParamValue(m, paramHrid), System.StringComparer.CurrentCulture) :
                    aluSearchItemBases.ThenByDescending(m => GetParamValue(m, paramHrid), System.StringComparer.CurrentCulture);
            }
            else
            {
                // Any other field uses the whole decoded name as the parameter name and still
                // sorts as text.
                aluSearchItemBases = sortDescription.Order == DtoSortOrder.Asc ? 
                    aluSearchItemBases.ThenBy(m => GetParamValue(m, decodedHrid), System.StringComparer.CurrentCulture)  : 
                    aluSearchItemBases.ThenByDescending(m => GetParamValue(m, decodedHrid), System.StringComparer.CurrentCulture);
            }

            return aluSearchItemBases;
        }

        /// <summary>
        /// Returns a non-empty typed parameter value when one exists; otherwise it returns the
        /// value from the matching "name=value" entry in Parameters, or an empty string.
        /// </summary>
        private string GetParamValue(ALU_SearchItemBase searchItem, string paramName)
        {
            var searchItemGroupItem = searchItem as ALU_SearchItem;
            if (searchItemGroupItem != null)
            {
                var param = searchItemGroupItem.TypedParameters.FirstOrDefault(m => m.ParamName == paramName);
                if (!string.IsNullOrEmpty(param?.ParamValue))
                    return param.ParamValue;

                // Matching on the name plus "=" keeps "Size" from matching an entry such as
                // "SizeX=3".
                return ParseParamValue(searchItemGroupItem.Parameters.FirstOrDefault(m => m.StartsWith($"{paramName}=")));
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the numeric key; a missing parameter, a non-ALU_SearchItem or an unparseable
        /// value gives 0.0, so such items sort together with zero.
        /// </summary>
        private double GetDoubleParamValue(ALU_SearchItemBase searchItem, string paramName)
        {
            var searchItemGroupItem = searchItem as ALU_SearchItem;
            if (searchItemGroupItem != null)
            {
                var param = searchItemGroupItem.TypedParameters.FirstOrDefault(m => m.ParamName == paramName);
                // ParamRealValue is preferred whenever it is non-null; a missing parameter leaves
                // valueString null, TryParse fails, and the result is 0.0. For example, "1,5" is
                // parsed as 1.5.
                var valueString = param?.ParamRealValue ?? param?.ParamValue;
                double value;
                // Double.TryParse is culture-specific, so workaround: set "," -> "." and parse with the invariant culture
                if (double.TryParse(valueString?.Replace(",", "."), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                    return value;
            }
            return 0.0;
        }

        /// <summary>
        /// Takes the text after '=' only when the string splits into exactly two parts: "Size=10"
        /// gives "10", while "Note=a=b" gives an empty string.
        /// </summary>
        private string ParseParamValue(string param)
        {
            if (string.IsNullOrEmpty(param))
                return string.Empty;

            var parsedVal = param.Split('=');
            if (parsedVal.Length != 2)
                return string.Empty;
            return parsedVal[1];
        }
    }
}
