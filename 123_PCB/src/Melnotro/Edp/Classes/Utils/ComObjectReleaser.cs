/*
 * Helpers for the runtime-callable wrappers of COM objects. Static methods release a wrapper,
 * compare or check its reference count, or take an extra wrapper reference. The struct itself
 * releases one wrapper when disposed, so it can sit in a using block. The plain and count-checking
 * release helpers return without acting for null or non-COM objects.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Melnotro.Edp.Classes.Utils
{
    /// <summary>
    /// Use to release COM object ref count.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public struct ComObjectReleaser : IDisposable
    {
        private readonly object comObject;
        private readonly bool isOwnerComObject;

        public ComObjectReleaser(object comObject) : this(comObject, null)
        { }

        public ComObjectReleaser(object comObject, object ownerObject)
        {
            this.comObject = comObject;
            // With no owner, or with an owner that is itself a COM object, Dispose releases the
            // wrapper; a managed owner turns Dispose into a no-op.
            isOwnerComObject = ownerObject == null || Marshal.IsComObject(ownerObject);
        }

        public static long GetComObjectHashCode(object comObject)
        {
            if (comObject == null)
                return 0;

            // The IUnknown pointer value serves as the object's identity key and null gives 0; the
            // pointer is released in finally, so the reference count ends unchanged.
            var ptr = Marshal.GetIUnknownForObject(comObject);
            try
            {
                return ptr.ToInt64();
            }
            finally
            {
                Marshal.Release(ptr);
            }
        }

        public static void ReleaseComObject(object comObject)
        {
            ReleaseComObject(comObject, true);
        }

        public static void ReleaseComObject(object comObject, bool isOwnerComObject)
        {
            if (comObject == null || !Marshal.IsComObject(comObject) || !isOwnerComObject)
                return;
            Marshal.ReleaseComObject(comObject);
        }

        public static void ReleaseComObjectCheckCount(object comObject, int expectedCount)
        {
            if (comObject == null || !Marshal.IsComObject(comObject))
                return;

            // ReleaseComObject returns the wrapper's remaining count, and any value other than
            // expectedCount throws after the release has already happened.
            if (Marshal.ReleaseComObject(comObject) != expectedCount)
                throw new Exception("Invalid ref count");
        }

        public static int DEBUG_GetRefCount(object comObject)
        {
            var ptr = Marshal.GetIUnknownForObject(comObject);
            // This returns the existing wrapper with its count raised by one, and the
            // ReleaseComObject after the collection takes it off again, so the count returned is
            // the one the wrapper had on entry.
            Marshal.GetObjectForIUnknown(ptr);

            GC.Collect();

            GC.WaitForFullGCComplete(5 * 1000);

            var count = Marshal.ReleaseComObject(comObject);

            try
            {
                return count;
            }
            finally
            {
                Marshal.Release(ptr);
            }
        }

        public static void DEBUG_CheckRefCount(object comObject, int expectedCount)
        {
            if (DEBUG_GetRefCount(comObject) != expectedCount)
                throw new Exception("Invalid ref count");
        }

        /// <summary>
        /// Increment COM object ref count.
        /// </summary>
        public static T AddRcwRef<T>(T t)
        {
            var ptr = Marshal.GetIUnknownForObject(t);
            try
            {
                // The same wrapper comes back with its count raised by one, so each AddRcwRef
                // needs a matching ReleaseComObject; the raw pointer is released in finally.
                return (T)Marshal.GetObjectForIUnknown(ptr);
            }
            finally
            {
                Marshal.Release(ptr);
            }
        }

        public void Dispose()
        {
            // On a default-constructed struct the object is null, so nothing is released.
            ReleaseComObject(comObject, isOwnerComObject);
        }
    }
}
