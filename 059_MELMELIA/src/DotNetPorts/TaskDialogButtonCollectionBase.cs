/*
 * A button collection that refuses every change while bound. Insert, replace, remove and clear all
 * call ThrowIfBound first, so a bound dialog's button list cannot be edited.
 */
using System;
using System.Collections.ObjectModel;

namespace MELMELIA.DotNetPorts
{
    public abstract class TaskDialogButtonCollectionBase<T> : Collection<T> where T : TaskDialogButtonBase, new()
    {
        internal TaskDialogPage? BoundPage { get; set; }

        protected override void ClearItems() {
            ThrowIfBound();
            base.ClearItems();
        }

        protected override void InsertItem(int index, T item) {
            ThrowIfBound();
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index) {
            ThrowIfBound();
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item) {
            ThrowIfBound();
            base.SetItem(index, item);
        }

        /// <summary>
        /// Counts as bound only when BoundPage is set and that page has a BoundDialog. A null
        /// BoundPage allows edits.
        /// </summary>
        private void ThrowIfBound() {
            if (BoundPage?.BoundDialog is not null) {
                throw new InvalidOperationException($"A {GetType().Name} cannot be modified while the collection is bound to a TaskDialog.");
            }
        }
    }
}
