/*
 * Mutable identifiers of a released revision: ItemHrid, item GUID and revision GUID.
 */
namespace LibraryMigrator.Engine
{
    public class ReleasedRevisionInfo
    {
        public string ItemHrid { get; set; }
        public string ItemGuid { get; set; }
        public string RevisionGuid { get; set; }
    }
}
