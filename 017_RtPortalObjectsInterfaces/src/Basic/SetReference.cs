using System;
using System.Runtime.InteropServices;

namespace Basic
{
    /// <summary>
    /// A wrapper type to allow unmanaged memory allocation and deallocation for parameters
    /// of methods of type Set... in the Basic portion of the Delphi DXP Platform
    /// Thread safety of the deallocated memory is the responsibility of the caller.
    /// </summary>
    /// <typeparam name="T">The Enum type of the set to be wrapped</typeparam>
    public class SetReference<T> : IDisposable where T : struct, IConvertible
    {
        /// <summary>
        /// Gets the pointer to the allocated memory
        /// </summary>
        public IntPtr Pointer { get; private set; }

        /// <summary>
        /// Converts the specified pointer to an array of set elements
        /// The allocated memory is not freed
        /// </summary>
        /// <param name="pointer">The memory pointer </param>
        /// <returns></returns>
        public static T[] GetValues(IntPtr pointer)
        {
            // A set wider than a pointer is read from the memory the pointer addresses. A smaller
            // set is the pointer's own value.
            if (SetConverter<T>.SetSize > IntPtr.Size)
            {
                byte[] data = new byte[SetConverter<T>.SetSize];
                Marshal.Copy(pointer, data, 0, SetConverter<T>.SetSize);
                return SetConverter<T>.ByteArrayToSet(data);
            }
            // On a 64-bit process all eight bytes of the value are read, so sets up to eight bytes
            // fit.
            if (IntPtr.Size != 4)
            {
                return SetConverter<T>.Int64ToSet(pointer.ToInt64());
            }
            return SetConverter<T>.Int32ToSet(pointer.ToInt32());
        }

        /// <summary>
        /// whether dispose has been called
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetReference{T}"/> class.
        /// </summary>
        /// <param name="values">A set of elements</param>
        public SetReference(params T[] values)
        {
            if (SetConverter<T>.SetSize > IntPtr.Size)
            {
                byte[] data = SetConverter<T>.SetToByteArray(values);
                // This allocation must be released with FreeCoTaskMem, which Dispose does.
                Pointer = Marshal.AllocCoTaskMem(SetConverter<T>.SetSize);
                Marshal.Copy(data, 0, Pointer, SetConverter<T>.SetSize);
                disposed = false;
            }
            else
            {
                Pointer = IntPtr.Size == 4 ? new IntPtr(SetConverter<T>.SetToInt32(values)) : new IntPtr(SetConverter<T>.SetToInt64(values));
                // The packed value is not an allocation, so marking it disposed keeps Dispose and
                // the finalizer from ever passing it to FreeCoTaskMem.
                disposed = true;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SetReference{T}"/> class.
        /// </summary>
        ~SetReference()
        {
            // The finalizer still frees the block if Dispose was never called.
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            Marshal.FreeCoTaskMem(Pointer);
            // Setting the flag makes a repeated Dispose call return without freeing the same
            // memory twice.
            disposed = true;
        }
    }
}
