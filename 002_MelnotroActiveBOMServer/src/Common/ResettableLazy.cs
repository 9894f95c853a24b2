/*
 * Computes a value on first read and caches it until Reset, after which the next read runs the
 * factory again. Value uses double-checked locking on the same lock as Reset, so concurrent
 * readers after a reset see a single factory run.
 */
using System;
using System.Threading;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class ResettableLazy<T>
    {
        /// <summary>
        /// Wrapping the value means a cached null or default(T) still counts as loaded. Only a null
        /// box means not loaded.
        /// </summary>
        private class Box
        {
            public readonly T Value;

            public Box(T value)
            {
                Value = value;
            }
        }

        private readonly Func<T> valueFactory;
        private readonly object syncLock = new object();

        private Box valueBox;

        public ResettableLazy(Func<T> valueFactory)
        {
            if (valueFactory == null)
            {
                throw new ArgumentNullException(nameof(valueFactory));
            }

            this.valueFactory = valueFactory;
        }

        public T Value
        {
            get
            {
                // A simple smart double-checked locking
                var box = valueBox;
                if (box != null)
                {
                    return box.Value;
                }

                lock (syncLock)
                {
                    box = valueBox;
                    if (box != null)
                    {
                        return box.Value;
                    }

                    // If the factory throws, nothing is cached, so the next read tries again.
                    T value = valueFactory();
                    valueBox = new Box(value);
                    return valueBox.Value;
                }
            }
        }

        public bool IsLoaded => Volatile.Read(ref valueBox) != null;

        public void Load()
        {
            var _ = Value;
        }

        public void Reset()
        {
            lock (syncLock)
            {
                valueBox = null;
            }
        }
    }
}
