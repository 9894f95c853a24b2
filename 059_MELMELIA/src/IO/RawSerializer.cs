/*
 * Converts a value of T to and from its marshalled byte layout by copying through an unmanaged
 * buffer of Marshal.SizeOf(T) bytes. That buffer is freed in a finally block even when marshalling
 * throws.
 */
using System.Runtime.InteropServices;

namespace MELMELIA.IO
{
    class RawSerializer<T>
    {
        public T RawDeserialize(byte[] rawData)
        {
            return RawDeserialize(rawData, 0);
        }

        public T RawDeserialize(byte[] rawData, int position)
        {
            var rawsize = Marshal.SizeOf(typeof(T));

            // If fewer bytes than T's size remain from position, default(T) is returned without
            // throwing, e.g. a 16-byte T at position 8 of a 20-byte array.
            if (rawsize > rawData.Length - position)
            {
                return default(T);
            }

            var buffer = Marshal.AllocHGlobal(rawsize);

            try
            {
                Marshal.Copy(rawData, position, buffer, rawsize);
                return (T)Marshal.PtrToStructure(buffer, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public byte[] RawSerialize(T item)
        {
            var rawsize = Marshal.SizeOf(typeof(T));
            var rawdatas = new byte[rawsize];

            var buffer = Marshal.AllocHGlobal(rawsize);

            try
            {
                Marshal.StructureToPtr(item, buffer, false);
                Marshal.Copy(buffer, rawdatas, 0, rawsize);
                return rawdatas;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
