using System;
using System.Collections.Generic;
using System.Linq;

namespace VaultExplorer.Common.Classes
{
    /// <summary>
    /// A row of an explorer grid for a vault item or one of its revisions: the texts the grid shows,
    /// read from the host objects when imported, and the tree keys linking revisions to their item.
    /// </summary>
    public abstract class BaseItemWrapper
    {
        protected BaseItemWrapper(IULB_Item item)
        {
            Item = item;
        }

        public IEDMS_Vault Vault { get; protected set; }
        public IULB_Item Item { get; protected set; }
        public IULB_ItemRevision Revision { get; protected set; }

        public string GUID { get; protected set; }
        public string HRID { get; protected set; }
        public string RevisionID { get; protected set; }
        public string State { get; protected set; }
        public string Description { get; protected set; }
        public string Comment { get; protected set; }
        public string Note { get; protected set; }
        public string ContentTypeGUID { get; protected set; }

        public virtual string PrimaryKey { get; protected set; }
        public string ForeignKey { get; protected set; }

        public IULB_Item GetItem() => Item;

        public IULB_ItemRevision GetRevision() => Revision;

        public virtual void UpdateKeys()
        {
            PrimaryKey = GUID;
        }

        public static string AddPrefix(string guid, string prefix) => prefix + guid;

        /// <summary>The item's revisions, oldest first, keyed by revision GUID.</summary>
        public static IList<KeyValuePair<string, IULB_ItemRevision>> GetRevisionsForItem(string itemGuid, ILookup<string, IULB_ItemRevision> revisionsLookup)
        {
            if (revisionsLookup == null || string.IsNullOrEmpty(itemGuid))
            {
                return new List<KeyValuePair<string, IULB_ItemRevision>>();
            }
            return revisionsLookup[itemGuid].OrderBy(r => r.GetCreatedDate())
                .Select(r => new KeyValuePair<string, IULB_ItemRevision>(r.GetGUID(), r)).ToList();
        }

        /// <summary>Reads the revision's texts; its state comes from the provider (or the vault), its note from its latest state change.</summary>
        protected void ReadRevision(IEDMS_Vault vault, IULB_ItemRevision revision, ILookup<string, IULB_LifeCycleStateChange> stateChanges, Func<string, IULB_LifeCycleState> stateProvider)
        {
            Vault = vault;
            Revision = revision;
            if (revision == null)
            {
                return;
            }
            RevisionID = revision.GetHRID();
            Comment = revision.GetComment();
            Description = revision.GetDescription();
            ContentTypeGUID = revision.GetContentTypeGUID();
            var stateGuid = revision.GetLifeCycleStateGUID();
            var state = string.IsNullOrEmpty(stateGuid) ? null : (stateProvider != null ? stateProvider(stateGuid) : vault?.LifeCycleStateByGUID(stateGuid));
            State = state?.GetHRID() ?? string.Empty;
            Note = stateChanges?[revision.GetGUID()].OrderBy(c => c.GetLastModifiedDate()).LastOrDefault()?.GetNote() ?? string.Empty;
        }
    }

    /// <summary>An item row: it shows the item's latest revision.</summary>
    public class ItemWrapper : BaseItemWrapper
    {
        public ItemWrapper(IULB_Item item)
            : base(item)
        {
        }

        public void Import(IEDMS_Vault vault, IULB_Item item, IList<KeyValuePair<string, IULB_ItemRevision>> revisions, ILookup<string, IULB_LifeCycleStateChange> stateChanges, Func<string, IULB_LifeCycleState> stateProvider)
        {
            Item = item;
            GUID = item.GetGUID();
            HRID = item.GetHRID();
            ReadRevision(vault, revisions.LastOrDefault().Value, stateChanges, stateProvider);
            UpdateKeys();
        }

        /// <summary>Shows another revision (the latest after one was deleted or restored).</summary>
        public void UpdateRevision(IULB_ItemRevision revision)
        {
            ReadRevision(Vault, revision, null, null);
        }
    }

    /// <summary>A revision row under its item's row.</summary>
    public class RevisionWrapper : BaseItemWrapper
    {
        public RevisionWrapper(IULB_Item item)
            : base(item)
        {
        }

        public void Import(IEDMS_Vault vault, IULB_Item item, IULB_ItemRevision revision, ILookup<string, IULB_LifeCycleStateChange> stateChanges, Func<string, IULB_LifeCycleState> stateProvider)
        {
            Item = item;
            GUID = revision.GetGUID();
            HRID = revision.GetHRID();
            ReadRevision(vault, revision, stateChanges, stateProvider);
            UpdateKeys();
        }

        public override void UpdateKeys()
        {
            PrimaryKey = GUID;
            ForeignKey = Item?.GetGUID();
        }
    }
}
