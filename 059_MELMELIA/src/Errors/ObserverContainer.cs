using System.Collections.Generic;
using JetBrains.Annotations;

namespace MELMELIA.Errors
{
    /// <summary>
    /// Container for storing error and warning observers (<see cref="Warning"/>). The container is optimised for storing a maximum of one observer.
    /// </summary>
    internal struct ObserverContainer
    {
        private IErrorAndWarningObserver m_observer;
        [CanBeNull]
        private List<IErrorAndWarningObserver> m_observerList;

        /// <summary>
        /// Adds an observer. It is ok to attempt to add an already existing observer.
        /// </summary>
        /// <param name="observer">A non-nill observer to add.</param>
        public bool Add(IErrorAndWarningObserver observer)
        {
            // The source id will be unknown by observers if we allow duplicates.
            if (ReferenceEquals(observer, m_observer)) return false;
            // The single field is used only while no list exists; once the list is created it
            // holds every observer and the field stays null.
            if (m_observer == null && m_observerList == null)
            {
                m_observer = observer;
            }
            else
            {
                if (m_observerList == null)
                {
                    // Promotes the single observer into the list so ordering is kept: the first
                    // observer stays first.
                    m_observerList = new List<IErrorAndWarningObserver>(2) { m_observer };
                    m_observer = null;
                }
                else
                {
                    if (m_observerList.Contains(observer)) return false;
                }

                m_observerList.Add(observer);
            }

            return true;
        }


        /// <summary>
        /// Removes the reference to a particular observer.
        /// </summary>
        /// <param name="observer">The observer to remove.</param>
        public void Remove(IErrorAndWarningObserver observer)
        {
            if (ReferenceEquals(observer, m_observer))
            {
                m_observer = null;
                return;
            }

            // The list is never collapsed back to the single field, so later adds keep going to
            // the list.
            m_observerList?.Remove(observer);
        }

        /// <summary>
        /// Gets all the observers currently attached.
        /// </summary>
        public IEnumerable<IErrorAndWarningObserver> Get()
        {
            if (m_observer != null) yield return m_observer;
            if (m_observerList != null) foreach (IErrorAndWarningObserver observer in m_observerList) yield return observer;
        }

        public int Count()
        {
            // When the field is set the list is null, so the two sources never both contribute to
            // the count.
            return m_observer != null ? 1 : (m_observerList?.Count ?? 0);
        }
    }
}
