using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MELMELIA.Common
{
    /// <summary>Conversions between managed strings and zero-terminated native strings.</summary>
    public static class InteropUtils
    {
        public static unsafe string StringFromAnsi(sbyte* text)
        {
            return text == null ? null : Marshal.PtrToStringAnsi(new IntPtr(text));
        }

        public static unsafe string StringFromUTF8(sbyte* text)
        {
            if (text == null)
                return null;
            int length = 0;
            while (text[length] != 0)
                ++length;
            return Encoding.UTF8.GetString((byte*)text, length);
        }

        public static unsafe string ConvertUnmanagedString(sbyte* text)
        {
            return StringFromAnsi(text);
        }

        /// <summary>
        /// Copies the string to a new zero-terminated ANSI buffer on the native heap. The buffer
        /// belongs to the native code it is handed to.
        /// </summary>
        public static unsafe sbyte* ConvertManagedString(string text)
        {
            return text == null ? null : (sbyte*)Marshal.StringToHGlobalAnsi(text).ToPointer();
        }
    }
}
