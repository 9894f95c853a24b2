/*
 * Bundles one batch of components with the search flags of its request, plus the cache and the
 * result bag that all batches share, so each parallel task gets everything it needs in one object.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class LocalSearchInfo
    {
        #region Properties

        public bool IsUseParameter { get; }

        public string ParameterName { get; }

        public bool IsUsePartChoices { get; }

        public List<ServerComponent> ComponentList { get; }

        /// <summary>
        /// Filled before the batches run and only read during the search.
        /// </summary>
        public ConcurrentDictionary<string, List<ServerComponent>> ComponentSearchCache { get; }

        /// <summary>
        /// Shared by all batches; each task adds its duplicate records here concurrently.
        /// </summary>
        public ConcurrentBag<ComponentDuplicateInfoBase> DuplicateInfoList { get; }

        #endregion

        #region Constructors

        public LocalSearchInfo(bool isUseParameter, string parameterName, bool isUsePartChoices,
            List<ServerComponent> componentList,
            ConcurrentDictionary<string, List<ServerComponent>> componentSearchCache,
            ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList)
        {
            IsUseParameter = isUseParameter;
            ParameterName = parameterName;

            IsUsePartChoices = isUsePartChoices;

            ComponentList = componentList;
            ComponentSearchCache = componentSearchCache;
            DuplicateInfoList = duplicateInfoList;
        }

        #endregion
    }
}
