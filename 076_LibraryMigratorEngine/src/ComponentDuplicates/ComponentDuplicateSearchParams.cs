/*
 * Describes one search request: the components to check, and whether to match them by a named
 * parameter, by manufacturer part choices, or both.
 */
using System.Collections.Generic;

namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class ComponentDuplicateSearchParams
    {
        #region Properties

        public List<ServerComponent> ComponentList { get; }

        public bool IsUseParameter { get; }

        public bool IsUsePartChoices { get; }

        /// <summary>
        /// The search ignores this when it is null or empty, even if IsUseParameter is set.
        /// </summary>
        public string ParameterName { get; }

        #endregion

        #region Constructors

        public ComponentDuplicateSearchParams(List<ServerComponent> componentList, bool isUseParameter,
            string parameterName, bool isUsePartChoices)
        {
            ComponentList = componentList;
            IsUseParameter = isUseParameter;
            ParameterName = parameterName;
            IsUsePartChoices = isUsePartChoices;
        }

        #endregion
    }
}
