/*
 * Holds a value for a using block. On the first Dispose it passes the value to ComObjectReleaser,
 * together with whether its owner is a COM object, unless COM ownership was declined.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.Edp.Classes.Utils;

namespace Melnotro.Sch.Base.Utils
{
    public class ComWrapperExt<T> : IDisposable
    {

        private readonly bool isOwnerComObject;
        private readonly bool takeCOMOwnership;
        private bool disposed;
        public T Value { get; private set; }

        public ComWrapperExt(T value, object owner, bool ignoreWarning = false, bool takeCOMOwnership = true) 
        {
            // A null value leaves the wrapper empty, and Dispose then does nothing.
            if (value == null)
            {
                return;
            }
            Value = value;
            this.takeCOMOwnership = takeCOMOwnership;
            // A null owner counts the same as a COM owner.
            isOwnerComObject = (owner == null || Marshal.IsComObject(owner)); 
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            if (Value != null)
            {
                disposed = true;
                // When takeCOMOwnership is false, the value is not released, but Value is still
                // cleared and later Dispose calls return early.
                if (takeCOMOwnership)
                {
                    ComObjectReleaser.ReleaseComObject(Value, isOwnerComObject);
                }
                Value = default(T);
                return;
            }
        }
    }
}
