/*
 * Wraps one BOM component as a bindable tree node. The constructor classifies the component's
 * catalog item into an ItemType, records whether it is linked to the vault, and wires a parameter
 * adapter whose change events flow back to the owning BillOfMaterials. Parent and child links
 * between nodes are set only through AssignChildParentRelations. Parent then decides whether line
 * number edits and removals act on the top-level catalog or on the parent's alternate items.
 * Supply solutions and alternatives-group lookups are computed on each access from the shared Bom
 * and its manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Server.Validation;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.BOM.Schema;
using Melnotro.Controls.Wpf;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public class BomItem : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Filled only by AssignChildParentRelations and exposed read-only through Children.
        /// </summary>
        private readonly List<BomItem> children = new List<BomItem>();

        /// <summary>
        /// Links child under parent from both sides. A child already owned by a different parent
        /// throws. Re-linking to the same parent is allowed, and the Contains check keeps the list
        /// free of duplicates, so calling this twice with the same pair leaves one entry.
        /// </summary>
        public static void AssignChildParentRelations(BomItem parent, BomItem child)
        {
            if (child.Parent != null && child.Parent != parent)
            {
                throw new InvalidOperationException("Parent is already assign.");
            }

            child.Parent = parent;

            if (!parent.Children.Contains(child))
            {
                parent.children.Add(child);
            }
        }

        public BomItem(BillOfMaterials bom, IBomComponent component)
        {
            Bom = bom;
            Component = component;

            // Design items map to Automatic and rows to CustomRow. Custom, manufacturer, supplier
            // and library items map to CustomItem, and vault items to CustomVaultItem. Any other
            // catalog type throws NotSupportedException, so a new type must be added here.
            switch (component.CatalogItem.AsActiveBom().ItemType)
            {
                case BomItemType.Design:
                case BomItemType.DesignVariant:
                    ItemType = ItemType.Automatic;
                    break;
                case BomItemType.Row:
                    ItemType = ItemType.CustomRow;
                    break;
                case BomItemType.Custom:
                case BomItemType.Manufacturer:
                case BomItemType.Supplier:
                case BomItemType.Library:
                    ItemType = ItemType.CustomItem;
                    break;
                case BomItemType.VaultItem:
                    ItemType = ItemType.CustomVaultItem;
                    break;
                default:
                    throw new NotSupportedException();
            }

            IsFromVault = component.CatalogItem.LinkedToVault;

            Parameters = new BomItemParametersBindingAdapter(this);
            // Parameter edits are forwarded to OnParameterChanged, which keeps the view and the
            // Bom in step.
            Parameters.Changed += (sender, args) => OnParameterChanged(args.Parameter);

            Issues = new BomItemIssueSet(this);
        }

        public BillOfMaterials Bom { get; }

        public IReadOnlyList<BomItem> Children
        {
            get { return children; }
        }

        public IActiveBomCatalogItem CatalogItem
        {
            get { return (IActiveBomCatalogItem)Component.CatalogItem; }
        }

        public IBomComponent Component { get; }

        public IEnumerable<IBomComponent> ComponentsFlatten
        {
            get { return Component.AsFlatten(); }
        }

        public BomItemIssueSet Issues { get; }

        public bool IsAlternativesGroup
        {
            get { return BomExtensions.IsAlternativesGroup(CatalogItem); }
        }

        public bool IsCustom
        {
            // Every type except Automatic counts as custom, vault items included.
            get { return ItemType != ItemType.Automatic; }
        }

        public bool IsTopLevelItem
        {
            // Judged from the component's own parent, not from the Parent node set by
            // AssignChildParentRelations.
            get { return Component.Parent == null; }
        }

        public bool IsAlternativeItem
        {
            get { return CatalogItem.Parent != null; }
        }

        public ItemType ItemType { get; }

        public bool IsFromVault { get; }

        public string LineNumber
        {
            get
            {
                // Only top-level items carry a line number. For a child, the catalog line number
                // and the "Line #" parameter are blanked, so the getter returns an empty string.
                if (Parent != null)
                {
                    CatalogItem.LineNumber = "";
                    Component.Parameters.Set<string>("Line #", "", BomParameterSource.Bom, null);
                }

                return CatalogItem.LineNumber;
            }
            set
            {
                // Children ignore assignments. For a top-level item the value is stored on the
                // catalog item, the BOM is marked modified, and the same value is mirrored into
                // the "Line #" BOM parameter before both properties are raised.
                if (Parent != null)
                {
                    return;
                }

                CatalogItem.LineNumber = value;
                Bom.NotifyModified();
                Component.Parameters.Set<string>("Line #", CatalogItem.LineNumber, BomParameterSource.Bom, null);

                OnPropertyChanged(nameof(LineNumber));
                OnPropertyChanged(nameof(Parameters));
            }
        }

        public BomItemParametersBindingAdapter Parameters { get; }

        public BomItem Parent { get; private set; }

        public IEnumerable<IPrioritySolution> SupplySolutions
        {
            // Re-queried from the manager on every read; NotifySupplySolutionsChanged is what
            // makes bindings read it again.
            get { return Bom.Manager.GetPrioritySolutions(CatalogItem); }
        }

        public IEnumerable<BomItem> AlternativesGroupsRelatives()
        {
            return Bom.Items.Where(item => BomExtensions.IsInAlternativesGroupRelationWith(item.CatalogItem, CatalogItem));
        }

        public bool TryFindOriginOfAlternativeGroup(out BomItem bomItem)
        {
            // Picks the first BOM item that is in an alternatives-group relation with this one and
            // is not itself a group; with none, returns false and null.
            var origins = Bom.Items
                .Where(item => !item.IsAlternativesGroup && BomExtensions.IsInAlternativesGroupRelationWith(item.CatalogItem, CatalogItem))
                .ToList();

            bomItem = origins.Count > 0 ? origins[0] : null;

            return bomItem != null;
        }

        public void NotifyChanged()
        {
            Bom.NotifyItemChanged(this);
        }

        public void NotifySupplySolutionsChanged()
        {
            // Raises SupplySolutions so bindings re-query the manager, then tells the Bom its
            // catalog changed.
            OnPropertyChanged(nameof(SupplySolutions));
            Bom.OnCatalogChanged();
        }

        public void Remove()
        {
            // A top-level item is removed by deleting its catalog item from the manager's catalog,
            // and an alternative by removing it from the parent's alternate items. Neither this
            // node nor the parent's Children list is changed here.
            if (Parent == null)
            {
                ((ICollection<IActiveBomCatalogItem>)Bom.Manager.Catalog.Items).Remove(CatalogItem);
                return;
            }

            Parent.CatalogItem.AlternateItems.Remove(CatalogItem);
        }

        private void OnParameterChanged(string name)
        {
            // Raises Parameters so bound cells re-read, then passes this item and the parameter
            // name to the Bom.
            OnPropertyChanged(nameof(Parameters));
            Bom.NotifyItemParameterChanged(this, name);
        }
    }
}
