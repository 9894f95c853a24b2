/*
 * Gives callers lookup, count and enumeration over a LogicDeviceCollection without its mutating
 * members. Every call is forwarded to the wrapped instance, so later changes to that collection
 * show through this view.
 */
using System.Collections;
using System.Collections.Generic;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses
{
    public class ReadOnlyLogicDeviceCollection : IEnumerable<LogicDevice>
    {
        private readonly LogicDeviceCollection m_collection;

        /// <summary>
        /// The indexer's result type is nullable.
        /// </summary>
        public LogicDevice? this[string device] => m_collection[device];

        public int Count => m_collection.Count;

        internal ReadOnlyLogicDeviceCollection(LogicDeviceCollection collection)
        {
            m_collection = collection;
        }

        public bool TryGetValue(string reference, out LogicDevice? value)
        {
            return m_collection.TryGetValue(reference, out value);
        }

        public IEnumerator<LogicDevice> GetEnumerator()
        {
            return m_collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
