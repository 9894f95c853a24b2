/*
 * A Lazy<T> that can also be disposed. All constructors pass straight to Lazy<T>, so creation and
 * thread-safety behave as in Lazy. Dispose forwards to the value only when it was already created.
 */
using System;
using System.Threading;

namespace MELMELIA.Common
{
	public class LazyDisposable<T> : Lazy<T>, IDisposable
        where T : IDisposable
    {
        public LazyDisposable()
        {
        } // LazyDisposable

        public LazyDisposable(bool isThreadSafe)
            : base(isThreadSafe)
        {
        } // LazyDisposable

        public LazyDisposable(LazyThreadSafetyMode mode)
            : base(mode)
        {
        } // LazyDisposable

        public LazyDisposable(Func<T> valueFactory)
            : base(valueFactory)
        {
        } // LazyDisposable

        public LazyDisposable(Func<T> valueFactory, bool isThreadSafe)
            : base(valueFactory, isThreadSafe)
        {
        } // LazyDisposable

        public LazyDisposable(Func<T> valueFactory, LazyThreadSafetyMode mode)
            : base(valueFactory, mode)
        {
        } // LazyDisposable

        public void Dispose()
        {
            // Checking IsValueCreated avoids running the factory just to dispose. Each call
            // disposes the value again.
            if (IsValueCreated)
            {
                Value.Dispose();
            } // if
        } // Dispose
    } // class LazyDisposable<T>
}
