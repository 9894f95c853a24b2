/*
 * Carries one batch of component request infos together with the search options of the parameter
 * set it came from, and the result bag that matches are added to.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class ServerSearchInfo
    {
        public bool IsUseParameter { get; }

        public string ParameterName { get; }

        public bool IsUsePartChoices { get; }

        public List<ComponentRequestInfo> RequestInfoList { get; }

        /// <summary>
        /// All batches of one Search call share this same bag instance.
        /// </summary>
        public ConcurrentBag<ComponentDuplicateInfoBase> DuplicateInfoList { get; }

        public ServerSearchInfo(bool isUseParameter, string parameterName, bool isUsePartChoices, List<ComponentRequestInfo> requestInfoList, ConcurrentBag<ComponentDuplicateInfoBase> duplicateInfoList)
        {
            IsUseParameter = isUseParameter;
            ParameterName = parameterName;
            IsUsePartChoices = isUsePartChoices;
            RequestInfoList = requestInfoList;
            DuplicateInfoList = duplicateInfoList;
        }
    }
}
