/*
 * Releases COM runtime callable wrappers, either directly through the static helpers or by
 * disposing a struct that wraps the object. The release helpers ignore null and non-COM arguments,
 * and the DEBUG helpers measure a wrapper's reference count.
 */
using System;
using System.Runtime.InteropServices;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public struct ComObjectReleaser : IDisposable
        {
        private readonly object comObject;

        public ComObjectReleaser(object comObject)
            {
            this.comObject = comObject;
            }

        public static void ReleaseComObject(object comObject)
            {
            if (comObject == null || !Marshal.IsComObject(comObject))
                return;

            Marshal.ReleaseComObject(comObject);
            }

        public static void ReleaseComObjectCheckCount(object comObject, int expectedCount)
            {
            if (comObject == null || !Marshal.IsComObject(comObject))
                return;

            int refCount = Marshal.ReleaseComObject(comObject);
            // ReleaseComObject returns the count that remains, so an expectedCount of 0 asserts
            // that this call freed the wrapper.
            if (refCount != expectedCount)
                throw new Exception("Invalid ref count");
            }

        /// <summary>
        /// One reference is added and one is removed, so the returned count equals the wrapper's
        /// count before the call, read after a forced garbage collection.
        /// </summary>
        public static int DEBUG_GetRefCount(object comObject)
            {
            var unknown = Marshal.GetIUnknownForObject(comObject);
            Marshal.GetObjectForIUnknown(unknown); // increments ref count by one
            GC.Collect();
            GC.WaitForFullGCComplete(5000);
            int refCount = Marshal.ReleaseComObject(comObject); // decrements ref count
            try
                {
                return refCount;
                }
            finally
                {
                Marshal.Release(unknown); // decrements ref count
                }
            }

        public static void DEBUG_CheckRefCount(object comObject, int expectedCount)
            {
            int refCount = DEBUG_GetRefCount(comObject);
            if (refCount != expectedCount)
                throw new Exception("Invalid ref count");
            }

        /// <summary>
        /// Returns the wrapper for the same object with its count raised by one, so the caller
        /// needs one more release later. The reference taken by GetIUnknownForObject is undone in
        /// the finally block.
        /// </summary>
        public static T AddRcwRef<T>(T t)
            {
            var unknown = Marshal.GetIUnknownForObject(t);
            try
                {
                return (T)Marshal.GetObjectForIUnknown(unknown);
                }
            finally
                {
                Marshal.Release(unknown); // decrements ref count
                }
            }

        /// <summary>
        /// A default-constructed instance holds null, so disposing it does nothing.
        /// </summary>
        public void Dispose()
            {
            ComObjectReleaser.ReleaseComObject(this.comObject);
            }
        }
    }
