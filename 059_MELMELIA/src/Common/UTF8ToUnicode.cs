/*
 * Custom marshaler that turns a native NUL-terminated UTF-8 string into a managed string;
 * marshalling in the other direction throws.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace MELMELIA.Common
{
    class UTF8ToUnicode : ICustomMarshaler
    {
        public static ICustomMarshaler GetInstance(string cookie)
        {
            return new UTF8ToUnicode();
        }

        public void CleanUpManagedData(object obj)
        {
            // Nothing to cleanup
        }

        /// <summary>
        /// The native buffer is released with FreeCoTaskMem, so it must have been allocated with
        /// the COM task allocator.
        /// </summary>
        public void CleanUpNativeData(IntPtr pNativeData)
        {
            // A returned buffer is freed as the marshaller frees a returned string.
            Marshal.FreeCoTaskMem(pNativeData);
        }

        public int GetNativeDataSize()
        {
            // -1 tells the marshalling framework the handled type is not a value type.
            return -1;
        }

        public IntPtr MarshalManagedToNative(object obj)
        {
            throw new NotImplementedException("UTF-16 to UTF-8 Conversion not supported");
        }

        public object MarshalNativeToManaged(IntPtr data)
        {
            return ConvertUTF8ToString(data);
        }

        unsafe string ConvertUTF8ToString(IntPtr text)
        {
            List<byte> bytes = new List<byte>();
            byte* current = (byte*)text.ToPointer();
            // Bytes are copied up to but not including the first zero byte, then decoded; invalid
            // UTF-8 sequences become replacement characters rather than throwing.
            while (*current != 0)
            {
                bytes.Add(*current++);
            }

            var encoder = new UTF8Encoding();
            string actualString = encoder.GetString(bytes.ToArray());
            return actualString;
        }
    }
}
