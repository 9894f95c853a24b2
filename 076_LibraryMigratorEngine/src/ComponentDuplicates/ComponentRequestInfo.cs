/*
 * Groups a component with a settable parameter name and value, and a list of part choice requests
 * that starts empty and is filled by callers.
 */
using System.Collections.Generic;

namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class ComponentRequestInfo
    {
        #region Properties

        public ServerComponent Component { get; }

        public string ParameterName { get; set; }

        public string ParameterValue { get; set; }

        public List<PartChoiceRequestInfo> PartChoiceRequestInfoList { get; }

        #endregion

        #region Constructors

        public ComponentRequestInfo(ServerComponent component)
        {
            Component = component;

            PartChoiceRequestInfoList = new List<PartChoiceRequestInfo>();
        }

        #endregion
    }
}
