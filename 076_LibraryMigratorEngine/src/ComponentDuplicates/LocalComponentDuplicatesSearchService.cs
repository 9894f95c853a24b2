/*
 * Finds, for the components of one or more search requests, other components in a full component
 * list that share a parameter value or a manufacturer part choice. Search first indexes the full
 * list into a case-insensitive cache that maps text keys to the components having them. It then
 * splits each request's components into batches of up to 500 and checks the batches in parallel
 * against that cache. Each match becomes a duplicate record in a shared concurrent bag, and the
 * records are finally grouped by the component they describe.
 */
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class LocalComponentDuplicatesSearchService
    {
        /// <summary>
        /// Batch size used by CreateSearchInfoList; a request with 1,200 components becomes batches
        /// of 500, 500 and 200.
        /// </summary>
        private const int BatchComponentMaxCount = 500;

        /// <summary>
        /// Supplies manufacturer alias names, which add extra cache keys for part choices in both
        /// indexing and searching.
        /// </summary>
        private IServerDataProvider serverDataProvider;

        public LocalComponentDuplicatesSearchService(IServerDataProvider serverDataProvider)
        {
            this.serverDataProvider = serverDataProvider;
        }

        /// <summary>
        /// Returns a map from each component with at least one match to its duplicate records.
        /// Components with no match are absent. The order of records within a list is not fixed,
        /// because parallel tasks add them to a ConcurrentBag.
        /// </summary>
        public Dictionary<ServerComponent, List<ComponentDuplicateInfoBase>> Search(
            List<ComponentDuplicateSearchParams> searchParamsList, List<ServerComponent> totalComponentList)
        {
            // The cache must be complete before the parallel step, because the search tasks only
            // read it and never add keys.
            ConcurrentDictionary<string, List<ServerComponent>> componentSearchCache =
                CreateComponentSearchCache(searchParamsList, totalComponentList);

            ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList = new ConcurrentBag<ComponentDuplicateInfoBase>();

            Parallel.ForEach(CreateSearchInfoList(searchParamsList, componentSearchCache, duplicateInfoList), i =>
            {
                ExecuteSearch(i);
            });

            Dictionary<ServerComponent, List<ComponentDuplicateInfoBase>> result =
                new Dictionary<ServerComponent, List<ComponentDuplicateInfoBase>>();
            // GroupBy yields each key once, so Add never meets a duplicate key here.
            foreach (IGrouping<ServerComponent, ComponentDuplicateInfoBase> group in duplicateInfoList.GroupBy(i => i.Component))
            {
                result.Add(group.Key, group.ToList());
            }

            return result;
        }

        private ConcurrentDictionary<string, List<ServerComponent>> CreateComponentSearchCache(
            List<ComponentDuplicateSearchParams> searchParamsList, List<ServerComponent> totalComponentList)
        {
            // Keys are compared ignoring case, so "prm_Value_10k" and "prm_VALUE_10K" are one
            // entry.
            ConcurrentDictionary<string, List<ServerComponent>> cache =
                new ConcurrentDictionary<string, List<ServerComponent>>(StringComparer.OrdinalIgnoreCase);

            // Only parameter names from requests that use parameters and actually name one are
            // indexed, each name once regardless of case.
            CacheComponentsByParameter(cache,
                searchParamsList.Where(i => i.IsUseParameter && !string.IsNullOrEmpty(i.ParameterName))
                    .Select(j => j.ParameterName).Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList(), totalComponentList);

            // Part choices of all components are indexed as soon as any request uses them.
            CacheComponentsByPartChoices(cache,
                searchParamsList.Any(i => i.IsUsePartChoices), totalComponentList);

            return cache;
        }

        /// <summary>
        /// For every component and every requested name, takes the first parameter with that name
        /// and files the component under that parameter's key. Parameters with an empty shown value
        /// give no key. A component is added once per requested name it has, so it can sit in
        /// several entries.
        /// </summary>
        private void CacheComponentsByParameter(ConcurrentDictionary<string, List<ServerComponent>> cache,
            List<string> parameterNameList, List<ServerComponent> componentList)
        {
            if (!parameterNameList.Any())
            {
                return;
            }

            foreach (ServerComponent component in componentList)
            {
                foreach (string parameterName in parameterNameList)
                {
                    ServerParameter parameter =
                        component.Parameters.FirstOrDefault(i => Utils.IsSameText(i.Name, parameterName));
                    if (parameter == null || !GetParameterCacheId(parameter, out string cacheId))
                    {
                        continue;
                    }

                    // This runs on one thread before the search, so nothing else writes to the
                    // list between the lookup and the add.
                    if (cache.TryGetValue(cacheId, out List<ServerComponent> components))
                    {
                        components.Add(component);
                    }
                    else
                    {
                        cache.TryAdd(cacheId, new List<ServerComponent>() { component });
                    }
                }
            }
        }

        /// <summary>
        /// Files each component under the key of every part choice that has both a manufacturer
        /// name and a part number. It files the component again under the same part number paired
        /// with each alias name of that manufacturer, so components listed under different names of
        /// one manufacturer meet in one entry.
        /// </summary>
        private void CacheComponentsByPartChoices(ConcurrentDictionary<string, List<ServerComponent>> cache,
            bool isUsePartChoices, List<ServerComponent> componentList)
        {
            if (!isUsePartChoices)
            {
                return;
            }

            foreach (ServerComponent component in componentList)
            {
                foreach (PartChoiceSourceInfo partChoice in component.PartChoiceLists.ManufacturerPartChoiceList)
                {
                    if (string.IsNullOrEmpty(partChoice.Name) || string.IsNullOrEmpty(partChoice.PartNumber))
                    {
                        continue;
                    }

                    if (GetPartChoiceCacheId(partChoice.Name, partChoice.PartNumber, out string partChoiceCacheId))
                    {
                        if (cache.TryGetValue(partChoiceCacheId, out List<ServerComponent> components))
                        {
                            components.Add(component);
                        }
                        else
                        {
                            cache.TryAdd(partChoiceCacheId, new List<ServerComponent>() { component });
                        }
                    }

                    foreach (string aliasName in this.serverDataProvider.GetManufacturerAliasNameList(partChoice.Name))
                    {
                        if (!GetPartChoiceCacheId(aliasName, partChoice.PartNumber, out string aliasCacheId))
                        {
                            continue;
                        }

                        if (cache.TryGetValue(aliasCacheId, out List<ServerComponent> aliasComponents))
                        {
                            aliasComponents.Add(component);
                        }
                        else
                        {
                            cache.TryAdd(aliasCacheId, new List<ServerComponent>() { component });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates one LocalSearchInfo per batch of up to BatchComponentMaxCount components from
        /// each request; all batches share one cache and one result bag. A request with no
        /// components yields no batches.
        /// </summary>
        private List<LocalSearchInfo> CreateSearchInfoList(List<ComponentDuplicateSearchParams> searchParamsList,
            ConcurrentDictionary<string, List<ServerComponent>> componentSearchCache,
            ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList)
        {
            List<LocalSearchInfo> searchInfoList = new List<LocalSearchInfo>();
            foreach (ComponentDuplicateSearchParams searchParams in searchParamsList)
            {
                int batchCount = 0;
                List<ServerComponent> componentList = searchParams.ComponentList.Take(BatchComponentMaxCount).ToList();
                while (componentList.Any())
                {
                    LocalSearchInfo searchInfo = new LocalSearchInfo(searchParams.IsUseParameter,
                        searchParams.ParameterName, searchParams.IsUsePartChoices, componentList,
                        componentSearchCache, duplicateInfoList);
                    searchInfoList.Add(searchInfo);

                    batchCount++;
                    // Each pass skips the batches already taken. The loop ends when Skip and Take
                    // return nothing: a 1,000-item request gives two batches of 500, then an empty
                    // list.
                    componentList = searchParams.ComponentList.Skip(batchCount * BatchComponentMaxCount)
                        .Take(BatchComponentMaxCount).ToList();
                }
            }

            return searchInfoList;
        }

        /// <summary>
        /// Runs inside Parallel.ForEach. For each component in the batch it applies the parameter
        /// check, the part choice check, or both, as the batch's request allows. Both checks can
        /// add records for the same component.
        /// </summary>
        private void ExecuteSearch(LocalSearchInfo searchInfo)
        {
            foreach (ServerComponent component in searchInfo.ComponentList)
            {
                if (searchInfo.IsUseParameter && !string.IsNullOrEmpty(searchInfo.ParameterName))
                {
                    FillComponentDuplicateInfoListByParameter(component, searchInfo.ParameterName,
                        searchInfo.ComponentSearchCache, searchInfo.DuplicateInfoList);
                }

                if (searchInfo.IsUsePartChoices)
                {
                    FillComponentDuplicateInfoListByPartChoices(component,
                        searchInfo.ComponentSearchCache, searchInfo.DuplicateInfoList);
                }
            }
        }

        /// <summary>
        /// Looks up the component's own key for the parameter and reports every other component in
        /// that entry. For example, if A and B both show "10k" in "Value", the key "prm_Value_10k"
        /// holds both. Searching A then adds one record naming B and B's library readable name,
        /// together with "Value" and "10k".
        /// </summary>
        private void FillComponentDuplicateInfoListByParameter(ServerComponent component, string parameterName,
            ConcurrentDictionary<string, List<ServerComponent>> cache,
            ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList)
        {
            ServerParameter parameter =
                component.Parameters.FirstOrDefault(i => Utils.IsSameText(i.Name, parameterName));
            // No record is made when the component lacks the parameter, its shown value is empty,
            // or the key is not in the cache.
            if (parameter == null || !GetParameterCacheId(parameter, out string cacheId) ||
                !cache.TryGetValue(cacheId, out List<ServerComponent> components))
            {
                return;
            }

            foreach (ServerComponent originalComponent in FindOriginalComponents(components, component))
            {
                ComponentDuplicateInfoByParameter duplicateInfo = new ComponentDuplicateInfoByParameter(component,
                    originalComponent.Name, originalComponent.Library.ReadableName, parameterName,
                    parameter.VisibleValue);
                duplicateInfoList.Add(duplicateInfo);
            }
        }

        /// <summary>
        /// For each part choice with a manufacturer name and part number, gathers the other
        /// components found under its main key and under its alias keys. It then adds one record
        /// per gathered component, labelled with this part choice's own manufacturer name and part
        /// number.
        /// </summary>
        private void FillComponentDuplicateInfoListByPartChoices(ServerComponent component,
            ConcurrentDictionary<string, List<ServerComponent>> cache,
            ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList)
        {
            List<ServerComponent> originalComponentList = new List<ServerComponent>();
            foreach (PartChoiceSourceInfo partChoice in component.PartChoiceLists.ManufacturerPartChoiceList)
            {
                if (string.IsNullOrEmpty(partChoice.Name) || string.IsNullOrEmpty(partChoice.PartNumber))
                {
                    continue;
                }

                // The list is reused across part choices, so it is cleared here; records for
                // earlier part choices were already added to the bag.
                originalComponentList.Clear();
                if (GetPartChoiceCacheId(partChoice.Name, partChoice.PartNumber, out string cacheId) &&
                    cache.TryGetValue(cacheId, out List<ServerComponent> originalComponents))
                {
                    originalComponentList.AddRange(FindOriginalComponents(originalComponents, component));
                }

                foreach (string aliasName in this.serverDataProvider.GetManufacturerAliasNameList(partChoice.Name))
                {
                    if (GetPartChoiceCacheId(aliasName, partChoice.PartNumber, out string aliasCacheId) &&
                        cache.TryGetValue(aliasCacheId, out List<ServerComponent> aliasComponents))
                    {
                        foreach (ServerComponent originalComponent in FindOriginalComponents(aliasComponents,
                            component))
                        {
                            // Components already found under the main key or an earlier alias are
                            // not added again.
                            if (!originalComponentList.Contains(originalComponent))
                            {
                                originalComponentList.Add(originalComponent);
                            }
                        }
                    }
                }

                foreach (ServerComponent originalComponent in originalComponentList)
                {
                    ComponentDuplicateInfoByPartChoice duplicateInfo = new ComponentDuplicateInfoByPartChoice(component,
                        originalComponent.Name, originalComponent.Library.ReadableName, partChoice.Name,
                        partChoice.PartNumber);
                    duplicateInfoList.Add(duplicateInfo);
                }
            }
        }

        /// <summary>
        /// Builds "prm_" + name + "_" + shown value; returns false with an empty key when the shown
        /// value is null or empty.
        /// </summary>
        private bool GetParameterCacheId(ServerParameter parameter, out string value)
        {
            bool isValid = !string.IsNullOrEmpty(parameter.VisibleValue);
            value = isValid ? "prm_" + parameter.Name + "_" + parameter.VisibleValue : string.Empty;

            return isValid;
        }

        /// <summary>
        /// Builds "pc_" + manufacturer + "_" + part number; returns false with an empty key when
        /// either part is null or empty.
        /// </summary>
        private bool GetPartChoiceCacheId(string manufacturerName, string manufacturerPartNumber, out string value)
        {
            bool isValid = !string.IsNullOrEmpty(manufacturerName) && !string.IsNullOrEmpty(manufacturerPartNumber);
            value = isValid ? "pc_" + manufacturerName + "_" + manufacturerPartNumber : string.Empty;

            return isValid;
        }

        /// <summary>
        /// Removes the searched component from an entry, since it may be indexed under its own key;
        /// the comparison uses the != operator on ServerComponent.
        /// </summary>
        private IEnumerable<ServerComponent> FindOriginalComponents(List<ServerComponent> componentList,
            ServerComponent duplicatedComponent)
        {
            return componentList.Where(i => i != duplicatedComponent);
        }
    }
}
