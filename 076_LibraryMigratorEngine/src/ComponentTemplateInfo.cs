/*
 * Immutable record of a component template's name together with its item and revision identifiers;
 * all values are fixed by the constructor, since every setter is private.
 */
namespace LibraryMigrator.Engine
{
    public class ComponentTemplateInfo
    {
        public string Name { get; private set; }
        public string ItemGuid { get; private set; }
        public string RevisionGuid { get; private set; }
        public string RevisionHrid { get; private set; }
        public string ItemHrid { get; private set; }

        /// <summary>
        /// Arguments are stored exactly as given, with no null checks.
        /// </summary>
        public ComponentTemplateInfo(string name, string itemGuid, string revisionGuid, string revisionHrid, string itemHrid)
        {
            Name = name;
            ItemGuid = itemGuid;
            RevisionGuid = revisionGuid;
            RevisionHrid = revisionHrid;
            ItemHrid = itemHrid;
        }
    }
}
