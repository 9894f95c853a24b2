/*
 * Holds the shared data of one found duplicate: the component that matched, and the name and
 * library readable name of the other component it matched, which subclasses extend with the
 * matching key.
 */
namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public abstract class ComponentDuplicateInfoBase
    {
        #region Properties

        public ServerComponent Component { get; }

        public string OriginalComponentId { get; }

        public string OriginalComponentSource { get; }

        #endregion

        #region Constructors

        public ComponentDuplicateInfoBase(ServerComponent component, string originalComponentId, string originalComponentSource)
        {
            Component = component;
            OriginalComponentId = originalComponentId;
            OriginalComponentSource = originalComponentSource;
        }

        #endregion
    }
}
