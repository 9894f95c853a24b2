/*
 * Mutable value pair of item and revision GUID strings, set together by the constructor.
 */
namespace Melnotro.BOM.Repository
{
    public struct GetRevisionInfoGuids
    {
        public string ItemGuid;
        public string RevisionGuid;

        public GetRevisionInfoGuids(string itemGuid, string revisionGuid)
        {
            ItemGuid = itemGuid;
            RevisionGuid = revisionGuid;
        }

    }
}
