/*
 * Builds the raw vault search query for a search template, and registers or removes keyboard
 * shortcuts for saved searches. BuildRawSearchBaseOptions builds a top-level boolean condition,
 * and every item at that level carries Must. The first is a fixed Id wildcard; it can be followed
 * by a group of component type alternatives, a group that matches the free-text filter, and a
 * group of parameter conditions. Should items inside a group mean that any one of them may match.
 * RegisterShortcut and UnRegisterShortcut share the launcher key "PLAdvancedSearch" plus the
 * template GUID, so the prefix must stay the same in both.
 */
using System.Linq;
using DXP;
using Plugins.AdvancedSearch.Wpf.ViewModels;
using VaultExplorer.Common.Utils;
using static VaultExplorer.Common.Utils.Helpers;

namespace Plugins.AdvancedSearch.Wpf
{
    internal static class SearchHelper
    {
        /// <summary>
        /// includeCompTypeFilter turns on the component-type group; includeParamFilter turns on the
        /// text and parameter groups. The Id condition is added whenever the options object exists,
        /// and null is returned only when that object cannot be created.
        /// </summary>
        public static IEDM_RawSearchBaseOptions BuildRawSearchBaseOptions(SearchTemplateModel searchTemplate, IEDMS_Vault vault,
            bool includeCompTypeFilter, bool includeParamFilter)
        {
            var rawSearchOptions = EDP.Utils.CreateEDMS_RawSearchBaseOptions();
            // Callers receive null here and must handle it.
            if (rawSearchOptions == null) return null;

            var booleanQuery = rawSearchOptions.CreateBooleanCondition();
            var booleanQuery1 = booleanQuery.AddItem();
            booleanQuery1.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurMust);
            var wildcardCondition1 = booleanQuery1.CreateWildcardCondition();
            wildcardCondition1.GetTerm().SetField(EncodingUtils.EncodeVaultParameterName("Id"));
            wildcardCondition1.GetTerm().SetValue("r_");

            // Skipped when the template lists no component types; a GUID that TagByGUID cannot
            // resolve adds no alternative.
            if (includeCompTypeFilter && searchTemplate.ComponentTypes.Count > 0)
            {
                //Load all tagids
                var boolQuery2 = booleanQuery.AddItem();
                boolQuery2.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurMust);
                var boolTypeQuery = boolQuery2.CreateBooleanCondition();

                foreach (var tagId in searchTemplate.ComponentTypes)
                {
                    var compTypeTag = vault.TagByGUID(tagId);
                    if (compTypeTag != null)
                    {
                        var boolQuery3 = boolTypeQuery.AddItem();
                        boolQuery3.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurShould);
                        var wildcardCondition2 = boolQuery3.CreateWildcardCondition();
                        wildcardCondition2.GetTerm().SetField(EncodingUtils.EncodeVaultParameterName("ComponentType"));
                        // Example: a tag with HRID Resistor gives the term *Resistor\, which
                        // matches values ending in Resistor followed by a backslash.
                        wildcardCondition2.GetTerm().SetValue($"*{compTypeTag.GetHRID()}\\");
                    }
                }
            }

            if (includeParamFilter)
            {
                //Add the Vault's predefined Properties "Text" and "DynamicData" as searching data;
                //"DynamicData" is only added if it is supported by the vault.
                if (!string.IsNullOrWhiteSpace(searchTemplate.SearchFilter))
                {
                    //supported depricated search functionality for backward compatibility
                    var boolQuerySearchBlade = booleanQuery.AddItem();
                    // Text and DynamicData are Should items inside this Must group, so the filter
                    // has to match at least one of the two fields.
                    boolQuerySearchBlade.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurMust);
                    var subBoolQuery = boolQuerySearchBlade.CreateBooleanCondition();
                    var suBoolQueryTextItem = subBoolQuery.AddItem();
                    suBoolQueryTextItem.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurShould);
                    var wildcardQueryDeprectedText = suBoolQueryTextItem.CreateWildcardCondition();
                    wildcardQueryDeprectedText.GetTerm().SetField(EncodingUtils.EncodeVaultParameterName("Text"));
                    wildcardQueryDeprectedText.GetTerm().SetValue(searchTemplate.SearchFilter);

                    // Without this feature only the Text field is searched.
                    if (vault.IsFeatureSupported("DynamicDataInSearch"))
                    {
                        var suBoolQueryDynDataItem = subBoolQuery.AddItem();
                        suBoolQueryDynDataItem.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurShould);
                        var wildcardQueryDynData = suBoolQueryDynDataItem.CreateWildcardCondition();
                        wildcardQueryDynData.GetTerm().SetField(EncodingUtils.EncodeVaultParameterName("DynamicData"));
                        wildcardQueryDynData.GetTerm().SetValue(searchTemplate.SearchFilter);
                    }
                }

                //Add all search parameter to the search with AND operation.
                if (searchTemplate.AllParameters.Count > 0)
                {
                    // Parameter must be on the subquery
                    var boolQuerySearchParam = booleanQuery.AddItem();
                    // Every item in this group is Must, so each filled-in parameter has to match.
                    boolQuerySearchParam.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurMust);
                    var subBoolQuery = boolQuerySearchParam.CreateBooleanCondition();
                    foreach (ParameterViewModelBase parameterViewModelBase in searchTemplate.AllParameters.OrderBy(x => x.Order))
                    {                     
                        // A parameter with a blank DefaultValue or no TypeName adds nothing, which
                        // can leave the group empty; that case is handled after the loop.
                        if (!string.IsNullOrWhiteSpace(parameterViewModelBase.DefaultValue) && parameterViewModelBase.TypeName != null)
                        {
                            // The text type (the first key of ParameterTypes) uses the bare name;
                            // any other type appends an underscore and the type name before
                            // encoding, so name Width with type T becomes Width_T.
                            var encodedParameterName =
                                EncodingUtils.EncodeVaultParameterName(
                                    parameterViewModelBase.TypeName.Equals(ParameterTypes.Keys.ToArray()[0]) ? parameterViewModelBase.Name
                                          : parameterViewModelBase.Name + "_" + parameterViewModelBase.TypeName);

                            if (parameterViewModelBase.TypeName.Equals(ParameterTypes.Keys.ToArray()[0]))// eEDMS_VariableTypeText
                            {
                                var boolQuerySearchParamItem = subBoolQuery.AddItem();
                                boolQuerySearchParamItem.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurMust);
                                var wildcardQuerySearchParamItem = boolQuerySearchParamItem.CreateWildcardCondition();
                                wildcardQuerySearchParamItem.GetTerm().SetField(encodedParameterName);


                                // Example: the value " Lib\Caps\\ " is trimmed to Lib\Caps\\, its
                                // trailing backslashes are stripped to Lib\Caps, and it becomes
                                // *Lib\Caps\ so that it matches paths ending in that segment.
                                if (parameterViewModelBase.Name.Equals("Folder") || parameterViewModelBase.Name.Equals("ComponentType"))
                                {
                                    wildcardQuerySearchParamItem.GetTerm().SetValue(
                                            $"*{parameterViewModelBase.DefaultValue.Trim().TrimEnd('\\') + "\\"}");
                                }
                                else
                                {
                                    // Other text parameters use the trimmed value as the wildcard
                                    // term.
                                    wildcardQuerySearchParamItem.GetTerm().SetValue(parameterViewModelBase.DefaultValue.Trim());
                                }

                            }
                            else// Parameter Type == Number or Date
                            {
                                var boolQuerySearchParamItem = subBoolQuery.AddItem();
                                boolQuerySearchParamItem.SetOccur(TEDM_SearchConditionOccur.eEDM_SearchConditionOccurMust);
                                // Number and date parameters become an inclusive numeric range on
                                // the encoded field, from GetMinValue to GetMaxValue.
                                var rangeQuerySearchParamItem = boolQuerySearchParamItem.CreateRangeCondition();
                                rangeQuerySearchParamItem.SetField(encodedParameterName);
                                rangeQuerySearchParamItem.SetFieldType(
                                    TEDM_SearchConditionFieldType.eEDM_SearchConditionFieldTypeNumeric);
                                rangeQuerySearchParamItem.SetMin(parameterViewModelBase.GetMinValue());
                                rangeQuerySearchParamItem.SetMax(parameterViewModelBase.GetMaxValue());
                                rangeQuerySearchParamItem.SetPrecisionStep(8);
                                rangeQuerySearchParamItem.SetMinInclusive(true);
                                rangeQuerySearchParamItem.SetMaxInclusive(true);
                            }
                        }
                    }
                    // When every parameter was skipped, the empty group is removed. It is deleted
                    // by index as the last top-level item, which is correct because it was the
                    // most recent AddItem on booleanQuery.
                    if (subBoolQuery.GetItemCount() == 0)
                    {
                        booleanQuery.DeleteItem(booleanQuery.GetItemCount() - 1);
                    }
                }
            }

            return rawSearchOptions;
        }


        /// <summary>
        /// Register the given search to the user process manager.
        /// </summary>
        /// <param name="search">The search to register.</param>
        /// <param name="vault">The vault whose GUID is used in the navigation parameters.</param>
        public static void RegisterShortcut(SearchTemplateModel search, IEDMS_Vault vault)
        {
            // Nothing is registered for a null search, an empty ShortCut or a missing vault.
            if (string.IsNullOrEmpty(search?.ShortCut) || vault == null)
                return;

            // If GUIManager is null the call is skipped without any error.
            GlobalVars.GUIManager?.RegisterUserProcessLauncher("PLAdvancedSearch" + search.GUID, "VaultExplorer:Navigate_URL",
                search.ToNavigateParameters(vault.GetVaultGUID()), string.Empty, string.Empty, string.Empty, search.ShortCut, string.Empty);
        }

        /// <summary>
        /// Unregister the given search.
        /// </summary>
        /// <param name="search">The search to unregister.</param>
        public static void UnRegisterShortcut(SearchTemplateModel search)
        {
            // Only null is rejected. The shortcut text is not checked here, so the unregister call
            // is made even for a search that never had a shortcut.
            if (search == null)
                return;

            GlobalVars.GUIManager?.UnregisterUserProcessLauncher("PLAdvancedSearch" + search.GUID);
        }


        
        /// <summary>
        /// For debugging purpose.
        /// </summary>
        public static string ConvertVaultTemplateToString(this IEDMS_SearchTemplate template)
        {
            // Builds a one-line description from the template's GUID, HRID, access type and
            // component types.
            return $"EDMS_Search({template.GetGUID()}, Name:{template.GetHRID()}, Public:{template.GetAccessType()}, CompTypes:{template.GetComponentTypes()}, Params:{template.GetComponentTypes()}";
        }
    }
}
