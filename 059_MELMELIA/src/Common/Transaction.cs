/*
 * Runs Operation then Success on a state object; on any exception from either, restores the state
 * to a clone of the snapshot taken in the constructor, passes another clone to Rollback and
 * rethrows.
 */
using System;

namespace MELMELIA.Common
{
    /// <summary>
    /// A simple retryable transaction using cloneable types
    /// </summary>
    public class Transaction<T> where T : ICloneable
    {
        private readonly T m_rollback;
        private T m_state;

        public Action<T> Operation { get; set; }
        public Action<T> Success { get; set; }
        public Action<T, Exception> Rollback { get; set; }

        public Transaction(T state)
        {
            Operation = a => { };
            Success = a => { };
            Rollback = (a, b) => { };

            m_state = state;
            m_rollback = (T)m_state.Clone();
        }

        public void Run()
        {
            try
            {
                Operation(m_state);
                Success(m_state);
            }
            catch (Exception ex)
            {
                // The snapshot itself is never handed out, so later runs still roll back to the
                // constructor-time state.
                m_state = (T)m_rollback.Clone();
                Rollback((T)m_rollback.Clone(), ex);

                throw;
            }
        }
    }
}
