/*
 * Reports progress on the calling thread inside Report, raising ProgressChanged first and then
 * calling the handler, which does nothing unless one is given.
 */
using System;

namespace MELMELIA.Common
{
    public class SynchronousProgress<T> : IProgress<T>
    {
        public event EventHandler<T> ProgressChanged;

        public SynchronousProgress()
            : this(_ => { })
        {

        }

        public SynchronousProgress(Action<T> handler)
        {
            m_handler = handler;
        }

        public void Report(T value)
        {
            OnReport(value);
        }

        protected virtual void OnReport(T value)
        {
            ProgressChanged?.Invoke(this, value);
            m_handler(value);
        }    

        private readonly Action<T> m_handler;
    }
}
