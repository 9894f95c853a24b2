/*
 * Owning wrapper around a native unsigned integer pointer. The pointer is created either empty at
 * a given width or parsed from a base-32 string, and it is released through AUINTDestroy. The
 * implicit conversion lets the wrapper be passed straight to native calls, and ToBase32 renders
 * the value back to text. Dispose and the finalizer share DisposeNative, which nulls the pointer
 * so that a second release does nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using MELMELIA.Common;

namespace MELMELIA.Crypto
{
    public class AuintHandle : IDisposable
    {
        private unsafe _ARB_INT* m_handle;

        public unsafe AuintHandle(string base32)
        {
            if (base32 == null)
            {
                throw new ArgumentNullException();
            }
            // A parse failure shows up as a null result; the field is already null when the
            // ArgumentException is thrown.
            _ARB_INT* handle = Module1.AUINTFromBase32(InteropUtils.ConvertManagedString(base32), 0);
            m_handle = handle;
            if (handle == null)
            {
                throw new ArgumentException("Invalid base 32 string");
            }
            GC.KeepAlive(this);
        }

        public unsafe AuintHandle(uint width)
        {
            m_handle = Module1.AUINTCreate(width, 0);
            GC.KeepAlive(this);
        }

        ~AuintHandle()
        {
            Dispose(false);
        }

        private void DisposeManaged()
        {
            DisposeNative();
        }

        /// <summary>
        /// Returns the raw pointer, which is null after disposal. The wrapper must stay reachable
        /// while the pointer is in use.
        /// </summary>
        public static unsafe implicit operator _ARB_INT*(AuintHandle i)
        {
            return i.m_handle;
        }

        public unsafe string ToBase32()
        {
            // The buffer holds one character per five bits of the width plus 32 bits, plus one
            // more byte. For example, width 128 gives (128+32)/5+1 = 33 bytes.
            long  bufferSize = (long)((((Module1.AUINTGetWidth(m_handle) + 0x20u) / 5u) + 1u));
            sbyte* tmpPtr = (sbyte*)Module1.malloc((ulong)bufferSize);
            Module1.AUINTToBase32(tmpPtr, (uint)bufferSize, m_handle);
            string text = InteropUtils.StringFromAnsi(tmpPtr);
            // The native buffer is freed only after the managed string has been built from it.
            Module1.free(tmpPtr);
            // Keeps this object reachable until the native calls finish, so the finalizer cannot
            // destroy the handle in the middle of a call.
            GC.KeepAlive(this);
            return text;
        }

        private unsafe void DisposeNative()
        {
            _ARB_INT* handle = m_handle;
            if (handle != null)
            {
                Module1.AUINTDestroy(handle);
                m_handle = null;
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            DisposeNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
