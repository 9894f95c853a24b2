/*
 * Holds one value and, on the first Dispose, passes it to ComObjectReleaser and clears Value.
 */
using System;
using Melnotro.Edp.Classes.Utils;

namespace Melnotro.Sch.Base.Utils
{
    public class ComWrapper<T> : IDisposable
    {
        private bool disposed;
        public T Value { get; private set; }


        public ComWrapper(T value)
        {
            Value = value;
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            // Set before the release, so a second Dispose returns early even if the release threw.
            disposed = true;
            ComObjectReleaser.ReleaseComObject(Value);
            Value = default(T);
        }
    }
}
