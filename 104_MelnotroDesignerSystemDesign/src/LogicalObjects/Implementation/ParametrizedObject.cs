/*
 * Container base whose only accepted child kind is Parameter. It exposes typed add, remove,
 * enumerate, count and indexed lookup on top of the generic container storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation
{
    public abstract class ParametrizedObject : LogicalObjectContainer, IContainer<Parameter>
    {
        public ParametrizedObject(int id) : base(id) { }

        /// <summary>
        /// Any kind other than Parameter returns false.
        /// </summary>
        protected override bool IsItemKindSupported(LogicalObjectKind kind)
        {
            return CollectionHelper.InSet(kind, LogicalObjectKind.Parameter);
        }

        public void AddItem(Parameter item)
        {
            base.AddItem(item);
        }

        public void RemoveItem(Parameter item)
        {
            base.RemoveItem(item);
        }

        /// <summary>
        /// Adds the items one at a time through AddItem, so each follows the same path as a single
        /// add.
        /// </summary>
        public void AddRange(IEnumerable<Parameter> items)
        {
            CollectionHelper.Foreach(items, AddItem);
        }

        public IEnumerable<Parameter> Parameters
        {
            // Filters the stored items by the Parameter kind and casts them with Enumerable.Cast,
            // which does its work only when the result is enumerated.
            get { return GetItems(LogicalObjectKind.Parameter).Cast<Parameter>(); }
        }
        IEnumerable<Parameter> IContainer<Parameter>.Items
        {
            get { return Parameters; }
        }
        public Int32 ParameterCount
        {
            get { return ItemCount(LogicalObjectKind.Parameter); }
        }
        public Parameter GetParameter(Int32 index)
        {
            return (Parameter)GetItem(LogicalObjectKind.Parameter, index);
        }

        /// <summary>
        /// Copies nothing at this level; derived types copy their own state.
        /// </summary>
        public override void Assign(BaseLogicalObject source, Func<Int32> getId)
        {
        }
    }
}
