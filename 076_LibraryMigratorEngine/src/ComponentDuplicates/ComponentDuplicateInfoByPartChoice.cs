/*
 * Duplicate record for a match on a manufacturer part choice; the manufacturer name and part
 * number are those of the duplicate component itself, even when the match came through a
 * manufacturer alias name.
 */
namespace LibraryMigrator.Engine.ComponentDuplicates
{
    public class ComponentDuplicateInfoByPartChoice : ComponentDuplicateInfoBase
    {
        #region Properties

        public string ManufacturerName { get; }

        public string ManufacturerPartNumber { get; }

        #endregion

        #region Constructors

        public ComponentDuplicateInfoByPartChoice(ServerComponent component, string originalComponentId,
            string originalComponentSource, string manufacturerName, string manufacturerPartNumber)
            : base(component, originalComponentId, originalComponentSource)
        {
            ManufacturerName = manufacturerName;
            ManufacturerPartNumber = manufacturerPartNumber;
        }

        #endregion
    }
}
