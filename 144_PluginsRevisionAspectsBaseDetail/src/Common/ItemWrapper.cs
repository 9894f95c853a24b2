using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.Common
{
    /// <summary>
    /// A row of the where-used tree: an item (showing one of its revisions) or, under it
    /// (ParentGUID set), one of its revisions; IsUsed tells whether it links to the shown revision.
    /// </summary>
    public class ItemWrapper : NotifyPropertyChangedBase, VaultExplorer.Common.Interfaces.IContentTypeGUIDProvider
    {
        // A row is used until its links tell otherwise (the parents linking the item itself stay used).
        private bool isUsed = true;
        private bool expanded;

        public ItemWrapper(IULB_Item item)
        {
            Item = item;
            GUID = item?.GetGUID() ?? string.Empty;
            HRID = item?.GetHRID() ?? string.Empty;
            ContentTypeGUID = item?.GetContentTypeGUID() ?? string.Empty;
        }

        public IULB_Item Item { get; }

        /// <summary>The vault revision the row was read from.</summary>
        public IULB_ItemRevision OriginalRevision { get; private set; }

        public string GUID { get; set; }
        public string HRID { get; set; }
        public string ParentGUID { get; set; } = string.Empty;
        public string VaultGUID { get; set; }
        public string ContentTypeGUID { get; }

        /// <summary>The revision's name (its HRID).</summary>
        public string Revision { get; private set; }
        public string RevisionGUID { get; private set; }
        public string StateName { get; private set; }
        public string Description { get; private set; }
        public string Comment { get; private set; }
        public string Note { get; private set; }
        public double CreatedOADate { get; private set; }

        public bool IsUsed { get => isUsed; set => Set(ref isUsed, value); }

        public bool Expanded { get => expanded; set => Set(ref expanded, value); }

        /// <summary>
        /// Reads the revision's texts: its state's name from the states by GUID, its note from its
        /// latest state change (when the changes are given).
        /// </summary>
        public void LoadData(IULB_ItemRevision revision, IDictionary<string, IULB_LifeCycleState> states, ILookup<string, IULB_LifeCycleStateChange> stateChanges)
        {
            OriginalRevision = revision;
            if (revision == null)
            {
                return;
            }
            Revision = revision.GetHRID();
            RevisionGUID = revision.GetGUID();
            Description = revision.GetDescription();
            Comment = revision.GetComment();
            CreatedOADate = revision.GetCreatedDate();
            var stateGuid = revision.GetLifeCycleStateGUID() ?? string.Empty;
            StateName = states != null && states.TryGetValue(stateGuid, out var state) ? state.GetHRID() : string.Empty;
            Note = stateChanges?[RevisionGUID].OrderBy(c => c.GetLastModifiedDate()).LastOrDefault()?.GetNote() ?? string.Empty;
        }
    }
}
