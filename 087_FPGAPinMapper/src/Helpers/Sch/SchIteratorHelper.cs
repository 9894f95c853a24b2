/*
 * Wraps the schematic iterator API as an IEnumerable of schematic objects filtered by object type
 * and depth. SchIterator creates the native iterator on a container and walks it with first/next
 * calls, destroying and releasing it in a finally block even when enumeration stops early. By
 * default each item is released when the walk moves past it; GetItems turns that off so the items
 * it yields stay usable by callers.
 */
using System.Collections.Generic;
using Melnotro.Edp.Classes.Utils;
using Basic;
using Rt_Schematic;

namespace FPGA.PinMapper.Helpers.Sch
{
    internal static class SchIteratorHelper
    {
        //--------------------------------------------------------------------
        #region iterator
        internal static IEnumerable<ISch_BasicContainer> GetItems(this ISch_BasicContainer container, TIterationDepth iterationDepth, params TObjectId[] objectIds)
        {
            // Item release is switched off because callers keep the yielded objects after the
            // iterator moves on.
            SchIterator schIterator = SchIterator.Create(container, iterationDepth, objectIds).SkipReleaseComObject();
            foreach (ISch_BasicContainer item in schIterator.Get())
                yield return item;
        }
        #endregion
    }

    internal struct SchIterator
    {
        private ISch_BasicContainer container;

        private ISch_Iterator iterator;

        private ISch_BasicContainer currentItem;

        private bool releaseComObject;

        /// <summary>
        /// The iterator is created on the container with the type set filter and depth applied
        /// before any item is read.
        /// </summary>
        internal SchIterator(ISch_BasicContainer container, TIterationDepth iterationDepth, TObjectSet set)
        {
            this.container = container;
            iterator = container.SchIterator_Create();
            iterator.AddFilter_ObjectSet(ref set);
            iterator.SetState_IterationDepth(iterationDepth);
            currentItem = null;
            releaseComObject = true;
        }

        internal static SchIterator Create(ISch_BasicContainer container, TIterationDepth iterationDepth,
                                           params TObjectId[] objectIds)
        {
            // Builds the type set from the requested object ids.
            SetWrapper<TObjectId> set = new SetWrapper<TObjectId>(objectIds);
            return new SchIterator(container, iterationDepth, set);
        }

        /// <summary>
        /// Changes the flag and returns the changed copy, since the struct is passed by value.
        /// </summary>
        internal SchIterator SkipReleaseComObject()
        {
            releaseComObject = false;
            return this;
        }

        /// <summary>
        /// The finally block also runs when a foreach stops early and disposes the enumerator, so
        /// the iterator is always destroyed on its container and released.
        /// </summary>
        internal IEnumerable<ISch_BasicContainer> Get()
        {
            try
            {
                for (CurrentItem = iterator.FirstSchObject(); CurrentItem != null; CurrentItem = iterator.NextSchObject())
                    yield return CurrentItem;
            }
            finally
            {
                // Setting null releases the last item when releasing is on, before the iterator is
                // destroyed.
                CurrentItem = null;
                ISch_Iterator iter = iterator;
                container.SchIterator_Destroy(ref iterator);

                ComObjectReleaser.ReleaseComObject(iter);
            }
        }

        private ISch_BasicContainer CurrentItem
        {
            get { return currentItem; }
            // The previous item is released each time a new one is assigned, only when releasing
            // is on.
            set
            {
                if (releaseComObject && currentItem != null)
                    ComObjectReleaser.ReleaseComObject(currentItem);
                currentItem = value;
            }
        }
    }
}
