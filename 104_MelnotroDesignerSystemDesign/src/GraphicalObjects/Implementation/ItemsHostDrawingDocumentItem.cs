/*
 * Base for items that own a tree of child items. It keeps each child's Parent in step with the
 * Children list, raises a Children notification after each add or remove, and calls
 * InvalidateVisual on direct children whenever one of its own properties changes.
 * FreezeInvalidateChildren, held between BeginInitialize and EndInitialize, suppresses that
 * cascade and both InvalidateChildren overloads. It also offers recursive searches over the tree
 * and a table of PropertySettings keyed by name, used to find linked-property children.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Melnotro.Designer.SdDrawing.Implementation.Utils;
    using Melnotro.Designer.SdDrawing.Implementation.Utils.Geometry;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Specifications;
    using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

    /// <summary>
    /// Provides the base class for those DocumentItems that contains other items like group, lines, arcs etc.
    /// Each document must contain one root item, that has no parents and is a root of items tree.
    /// The derived classes should override <see cref="ItemsHostDrawingDocumentItem.OnPropertyChanged"/> method, in order to change graphical items, when any property is changed,
    /// and call base method. If <see cref="ItemsHostDrawingDocumentItem.FreezeInvalidateChildren"/> is false during
    /// <see cref="ItemsHostDrawingDocumentItem.OnPropertyChanged"/> method is invoked, than <see cref="ItemsHostDrawingDocumentItem.InvalidateVisual"/> method will be called on all children items.
    /// </summary>
    public abstract class ItemsHostDrawingDocumentItem : DrawingDocumentItem, ILinkedPropertyProvider
    {
        /// <summary>
        /// Keyed by property name and left empty here; RegisterPropertySources is the overridable
        /// hook for filling it.
        /// </summary>
        protected readonly Dictionary<string, PropertySettings> PropertySources = new Dictionary<string, PropertySettings>();

        protected ItemsHostDrawingDocumentItem(int id)
            : base(id)
        {
            this.Children = new List<DrawingDocumentItem>();
        }

        public List<DrawingDocumentItem> Children { get; }

        public bool FreezeInvalidateChildren { get; set; }

        public void AddChild(DrawingDocumentItem child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            this.AddChildImpl(child);
            // The notification is raised even when the child was already present and nothing
            // changed.
            this.NotifyPropertyChanged(() => this.Children);
        }

        public void AddChildren(DrawingDocumentItem[] children)
        {
            if (children == null)
            {
                throw new ArgumentNullException("children");
            }

            // Elements are added in array order with duplicates skipped, and one notification
            // covers the whole batch.
            foreach (var child in children)
            {
                this.AddChildImpl(child);
            }

            this.NotifyPropertyChanged(() => this.Children);
        }

        public override void BeginInitialize()
        {
            // Frozen before the base call, so nothing the base raises during initialization
            // cascades to children.
            this.FreezeInvalidateChildren = true;
            base.BeginInitialize();
        }

        public override void EndInitialize(bool invalidate = true)
        {
            // Unfrozen before the base call, so notifications raised by the base's end step can
            // reach children again.
            this.FreezeInvalidateChildren = false;
            base.EndInitialize(invalidate);
        }

        public bool ExistDrawingItemInChild(DrawingDocumentItem item)
        {
            // Depth-first search by == over descendants only; the host is never counted as
            // containing itself.
            foreach (var child in this.Children)
            {
                if (child == item)
                {
                    return true;
                }

                var childAsHostDrawingDocumentItem = child as ItemsHostDrawingDocumentItem;
                if (childAsHostDrawingDocumentItem != null && childAsHostDrawingDocumentItem.ExistDrawingItemInChild(item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches for chilren items of <see cref="ItemsHostDrawingDocumentItem"/> that satisfies the <paramref name="specification"/>.
        /// </summary>
        /// <typeparam name="T">Type of search item.</typeparam>
        /// <returns>The collection of searched items.</returns>
        public T[] GetChildren<T>(Specifications.ISpecification<T> specification)
            where T : DrawingDocumentItem
        {
            // Looks at direct children only, not deeper levels, in Children order.
            return this.Children.OfType<T>().Where(specification.IsSatisfiedBy).ToArray();
        }

        /// <summary>
        /// Searches for first child item of <see cref="ItemsHostDrawingDocumentItem" /> with the specified <paramref name="itemType"/> state. 
        /// Search is made recursively.
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <returns>Child item of specified type.</returns>
        public DrawingDocumentItem GetDrawingItemFirstInHierarchy(DrawingDocumentItemType itemType)
        {
            foreach (var child in this.Children)
            {
                // Each child is tested before its own subtree, and its subtree before later
                // siblings. For children [A holding X, B], where X and B match but A does not, X
                // is returned, not B.
                if (child.ItemType == itemType)
                {
                    return child;
                }

                var childAsHostDrawingDocumentItem = child as ItemsHostDrawingDocumentItem;
                if (childAsHostDrawingDocumentItem != null)
                {
                    var found = childAsHostDrawingDocumentItem.GetDrawingItemFirstInHierarchy(itemType);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }

        public IEnumerable<PropertySettings> GetPropertiesSettings()
        {
            return this.PropertySources.Values;
        }

        public PropertySettings? GetPropertySettingByName(string propertyName)
        {
            // PropertySettings is a struct, so the result is a copy: changing its settable members
            // leaves the stored entry unchanged. A null name throws from the dictionary.
            if (this.PropertySources.ContainsKey(propertyName))
            {
                return this.PropertySources[propertyName];
            }

            return null;
        }

        public void InvalidateChildren()
        {
            // While frozen, nothing is invalidated; each child's own InvalidateVisual may cascade
            // further down.
            if (this.FreezeInvalidateChildren)
            {
                return;
            }

            foreach (var child in this.Children)
            {
                child.InvalidateVisual();
            }
        }

        public void InvalidateChildren(DrawingDocumentItemType itemType)
        {
            // Same freeze check; only direct children whose ItemType matches are invalidated.
            if (this.FreezeInvalidateChildren)
            {
                return;
            }

            foreach (var item in this.Children.Where(item => item.ItemType == itemType))
            {
                item.InvalidateVisual();
            }
        }

        public void RemoveAllChild()
        {
            // Unlike RemoveChild, this leaves each removed child's Parent reference in place.
            Children.Clear();
            this.NotifyPropertyChanged(() => this.Children);
        }

        public void RemoveChild(DrawingDocumentItem child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            this.RemoveChildImpl(child);
            this.NotifyPropertyChanged(() => this.Children);
        }

        public void RemoveChildren(DrawingDocumentItem[] children)
        {
            if (children == null)
            {
                throw new ArgumentNullException("children");
            }

            foreach (var child in children)
            {
                this.RemoveChildImpl(child);
            }

            this.NotifyPropertyChanged(() => this.Children);
        }

        public virtual void ValidateChildren()
        {
            foreach (var child in this.Children)
            {
                child.Validate();
            }
        }

        public virtual void ValidateChildren(DrawingDocumentItemType itemType)
        {
            // Snapshotted with ToArray, so Validate can change Children without breaking the
            // enumeration.
            var itemsToValidate = this.Children.Where(item => item.ItemType == itemType).ToArray();
            foreach (var item in itemsToValidate)
            {
                item.Validate();
            }
        }

        protected IEnumerable<DrawingDocumentItem> GetAllChildrensFlat(DrawingDocumentItem item)
        {
            var hostItem = item as ItemsHostDrawingDocumentItem;
            if (hostItem == null)
            {
                yield break;
            }

            // Post-order: each child's descendants come before the child itself, and the starting
            // item is never yielded. For root [A holding X, B] the order is X, A, B; a non-host
            // yields nothing.
            foreach (var child in hostItem.Children)
            {
                foreach (var innerChild in this.GetAllChildrensFlat(child))
                {
                    yield return innerChild;
                }

                yield return child;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // The base notification is raised before the child cascade, and the cascade is skipped
            // while frozen.
            base.OnPropertyChanged(propertyName);

            if (this.FreezeInvalidateChildren)
            {
                return;
            }

            foreach (var child in this.Children)
            {
                child.InvalidateVisual();                
            }
        }

        /// <summary>
        /// Does nothing here; an override can populate PropertySources.
        /// </summary>
        protected virtual void RegisterPropertySources()
        {
        }

        private void AddChildImpl(DrawingDocumentItem child)
        {
            if (this.Children.Contains(child))
            {
                return;
            }

            // Parent is set before the child joins the list. A child already present is left
            // untouched, so its Parent is not reassigned.
            child.Parent = this;

            this.Children.Add(child);
        }

        private void RemoveChildImpl(DrawingDocumentItem child)
        {
            // Parent is cleared before removal; List.Remove simply returns false when the child is
            // absent.
            child.Parent = null;

            this.Children.Remove(child);
        }
        
        public LinkedPropertyDocumentItem GetLinkedProperty(string propertyName)
        {
            var settings = this.GetPropertySettingByName(propertyName);
            if (!settings.HasValue)
            {
                return null;
            }
            
            // Matches a direct LinkedPropertyDocumentItem child whose path equals the setting's
            // Source, or contains the name as a case-sensitive substring, so "Title" also matches
            // a path "SubTitle". The first match in child order wins; otherwise the result is
            // null.
            return
                this.GetChildren(
                    new ExpressionSpecification<LinkedPropertyDocumentItem>(p => p.PropertyValuePath == settings.Value.Source || p.PropertyValuePath.Contains(propertyName)))
                    .FirstOrDefault();
        }

    }
}
