using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils.WrapperExtensions;

namespace VaultExplorer.Common.Classes
{
    /// <summary>
    /// A row of the children grid: a child revision of the shown revision (managed: it is in a vault)
    /// or a row of the released BOM that no vault item stands for (unmanaged).
    /// </summary>
    public class ItemRevisionNode : NotifyPropertyChangedBase, IContentTypeGUIDProvider
    {
        private string state;

        /// <summary>The revision's name (its HRID), or the prepared name of an unmanaged BOM row.</summary>
        public string ItemRevision { get; protected set; }
        public string Comment { get; protected set; }
        public string Description { get; protected set; }
        public uint Quantity { get; protected set; }
        public string Designator { get; protected set; }

        /// <summary>The name of the vault holding the child.</summary>
        public string Vault { get; protected set; }

        public string State
        {
            get { return state; }
            protected set { Set(ref state, value, "State"); }
        }

        public string ContentTypeGUID { get; protected set; }
        public string ItemGUID { get; protected set; }
        public string RevisionGUID { get; protected set; }
        public string ItemRevisionVaultGUID { get; protected set; }
        public IULB_ItemRevision Revision { get; protected set; }

        public bool HasItemRevision => Revision != null;

        /// <summary>True when the child is a vault item (it has a revision GUID).</summary>
        public bool IsManagedNode => !string.IsNullOrEmpty(RevisionGUID);
    }

    /// <summary>
    /// Fills an <see cref="ItemRevisionNode"/> from the vault (BOM hierarchy node or revision), from
    /// a released BOM row and from the vault's life cycle states.
    /// </summary>
    public class ItemRevisionNodeWrapper : ItemRevisionNode
    {
        private readonly HashSet<string> designators = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public ItemRevisionNodeWrapper(Rt_EDMS.IULB_ItemRevisionNode node)
        {
            if (node == null)
            {
                return;
            }
            // The node's links (from the parent, one per use) name the vault the child is in.
            var links = node.GetItemRevisionLinkCount();
            var vaultGUID = links > 0 ? node.GetItemRevisionLink(0)?.GetChildVaultGUID() : null;
            LoadData(node.GetItemRevision(), VaultManager.Instance.GetVault(vaultGUID), links);
            ItemRevisionVaultGUID = ItemRevisionVaultGUID ?? vaultGUID;
        }

        /// <summary>Takes the revision's data; level is the number of times the parent uses it.</summary>
        public void LoadData(IULB_ItemRevision revision, IEDMS_Vault vault, int level)
        {
            if (revision == null)
            {
                return;
            }
            Revision = revision;
            ItemRevision = revision.GetHRID();
            Comment = revision.GetComment();
            Description = revision.GetDescription();
            ContentTypeGUID = revision.GetContentTypeGUID();
            ItemGUID = revision.GetItemGUID();
            RevisionGUID = revision.GetGUID();
            ItemRevisionVaultGUID = vault?.GetVaultGUID();
            Vault = vault?.GetHRID() ?? string.Empty;
            Quantity = (uint)Math.Max(level, 1);
        }

        /// <summary>
        /// Adds a released BOM row: the first row names the node, each row adds its designators and
        /// its quantity (rows of a managed node keep its vault data).
        /// </summary>
        public void LoadData(Melnotro.SystemBOM.BomItem bomItem)
        {
            if (string.IsNullOrEmpty(ItemRevision))
            {
                ItemRevision = bomItem.PrepareUnmanagedRevisionName();
                Comment = bomItem.Comment;
                Description = bomItem.Description;
                Quantity = 0;
            }
            else if (!designators.Any())
            {
                // The vault's count is replaced by the BOM's rows.
                Quantity = 0;
            }
            Quantity += bomItem.Quantity;
            foreach (var designator in bomItem.Designator.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                designators.Add(designator);
            }
            Designator = string.Join(", ", designators);
        }

        /// <summary>Shows the name of the revision's life cycle state, when the states hold it.</summary>
        public void LoadState(IEnumerable<IULB_LifeCycleState> lifeCycleStates)
        {
            var stateGUID = Revision?.GetLifeCycleStateGUID();
            if (string.IsNullOrEmpty(stateGUID))
            {
                return;
            }
            var lifeCycleState = lifeCycleStates?.FirstOrDefault(s => string.Equals(s.GetGUID(), stateGUID, StringComparison.OrdinalIgnoreCase));
            if (lifeCycleState != null)
            {
                State = lifeCycleState.GetHRID();
            }
        }
    }
}
