using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// A queue of checks keyed by element. An element appears at most once, and its checks are
    /// merged.
    /// </summary>
    public class PendingChecksCollection<T>
    {
        public PendingChecksCollection(CheckRunner<T> runCheck)
        {
            m_runCheck = runCheck;
        }

        /// <summary>
        /// Adds one entry per element. Unlike Add, this does not merge into an existing entry for
        /// the same element.
        /// </summary>
        public void AddRange(IEnumerable<T> elementsToRunChecksOn, CheckEnumerator<T> getChecks)
        {
            foreach (var element in elementsToRunChecksOn)
            {
                var checksForElement = new CheckWithStateCollection<PendingChecksCollection<T>>();
                checksForElement.AddRange(getChecks(element));
                m_pendingChecks.Add(new ChecksOnElement<T>(element, checksForElement));
            }
        }

        /// <summary>
        /// Merges into an element's existing entry and skips a check that is already present.
        /// </summary>
        public void Add(T element, ICheckWithState<PendingChecksCollection<T>> check)
        {
            ChecksOnElement<T> childCheckData;
            if (!m_pendingChecks.TryGetValue(element, out childCheckData))
            {
                var checksForElement = new CheckWithStateCollection<PendingChecksCollection<T>> { check };
                m_pendingChecks.Add(new ChecksOnElement<T>(element, checksForElement));
            }
            else if (!childCheckData.Checks.Contains(check))
            {
                childCheckData.Checks.Add(check);
            }
        }

        /// <summary>
        /// Drops the first queued element and then runs every check of it. The runner receives this
        /// collection, so a check may queue more work. Returns false once the queue is empty.
        /// </summary>
        public bool RunNextCheck()
        {
            if (m_pendingChecks.Count == 0)
            {
                return false;
            }

            var nextCheckData = m_pendingChecks.First();
            // The removal comes before the checks run. A check that re-adds the same element queues
            // a new entry for it, which runs later.
            m_pendingChecks.RemoveKey(nextCheckData.Element);
            foreach (var check in nextCheckData.Checks)
            {
                m_runCheck(nextCheckData.Element, check, this);
            }

            return true;
        }

        /// <summary>
        /// Keeps going until checks stop adding new work.
        /// </summary>
        public void RunAllChecks()
        {
            while (RunNextCheck())
            {
            }
        }

        private readonly CheckRunner<T> m_runCheck;

        private readonly KeyedCollection<T, ChecksOnElement<T>> m_pendingChecks =
            new KeyedCollection<T, ChecksOnElement<T>>(x => x.Element);

        private class ChecksOnElement<U>
        {
            public U Element { get; private set; }

            public CheckWithStateCollection<PendingChecksCollection<U>> Checks { get; private set; }

            public ChecksOnElement(U element, CheckWithStateCollection<PendingChecksCollection<U>> checks)
            {
                Element = element;
                Checks = checks;
            }
        }
    }
}
