/*
 * Duplicate record for a match on a parameter, which adds the searched parameter name and the
 * shown value that both components share.
 */
namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class ComponentDuplicateInfoByParameter : ComponentDuplicateInfoBase
    {
        #region Properties

        public string ParameterName { get; }

        public string ParameterValue { get; }

        #endregion

        #region Constructors

        public ComponentDuplicateInfoByParameter(ServerComponent component, string originalComponentId,
            string originalComponentSource, string parameterName, string parameterValue)
            : base(component, originalComponentId, originalComponentSource)
        {
            ParameterName = parameterName;
            ParameterValue = parameterValue;
        }

        #endregion
    }
}
