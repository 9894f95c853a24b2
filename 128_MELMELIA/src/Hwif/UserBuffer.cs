using System.Collections.Generic;
using System.Runtime.InteropServices;
using ProtoBuf;
using MELMELIA.Common;

namespace MELMELIA.Hwif
{
    /// <summary>
    ///     An array of bytes, with extra functionality for performing API logic.
    /// </summary>
    [ProtoContract]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct UserBuffer
    {
        /// <summary>
        /// Gets or sets the value of the element at the specified index in the UserBuffer.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <value>
        /// The value of the element at the specified index in the UserBuffer.
        /// </value>
        public byte this[int index]
        {
            get { return m_data[index]; }
            // Any non-zero value is stored as 1, so the indexer never holds anything but 0 or 1,
            // while constructors and Append keep raw byte values.
            set { m_data[index] = (byte)(value != 0 ? 1 : 0); }
        }

        /// <summary>
        /// Gets the number of elements contained in the UserBuffer.
        /// </summary>
        /// <value>
        /// Length of the array
        /// </value>
        public uint Length
        {
            get
            {
                // A default-constructed struct has a null array; reporting 0 here lets Clone,
                // Append and Equals treat it as empty.
                var data = m_data;
                return (uint)(data == null ? 0 : data.Length);
            }
        }

        /// <summary>
        /// Only this field is serialized; a buffer deserialized from an empty message may keep
        /// m_data null.
        /// </summary>
        [ProtoMember(1)]
        private byte[] m_data;

        /// <summary>
        ///     Initializes a new instance of the <see cref="UserBuffer"/> struct.
        /// </summary>
        /// <param name="values">The list of values and the length of the buffer.</param>
        public UserBuffer(IList<byte> values)
        {
            // The input is copied into a new array, so later changes to the caller's list do not
            // reach this buffer.
            MELMELIA.Common.Guard.AgainstNull(values, "values");
            var data = new byte[values.Count];
            m_data = data;

            // Copy content of values into m_data
            values.CopyTo(data, 0);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="UserBuffer"/> struct.
        /// </summary>
        /// <param name="values">The values to store in the UserBuffer.</param>
        public UserBuffer(byte[] values)
        {
            MELMELIA.Common.Guard.AgainstNull(values, "values");
            var data = new byte[values.Length];
            m_data = data;

            // Copy content of values into m_data
            values.CopyTo(data, 0);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserBuffer"/> struct.
        /// </summary>
        /// <param name="length">The number of bytes to hold in the UserBuffer.</param>
        public UserBuffer(int length)
        {
            // A negative length throws from the array allocation.
            m_data = new byte[length];
        }

        /// <summary>
        /// Returns a UserBuffer which is a copy of this UserBuffer.
        /// </summary>
        /// <returns>A copy of the UserBuffer.</returns>
        public UserBuffer Clone()
        {
            // Cloning a null-backed buffer gives an empty, non-null array of length 0.
            var length = Length;
            var newData = new byte[length];
            var newBuffer = new UserBuffer
                                {
                                    m_data = newData
                                };
            // Skipping the copy when empty avoids passing a null m_data to Array.Copy.
            if (length > 0)
                System.Array.Copy(m_data, newData, length);
            return newBuffer;
        }

        /// <summary>
        /// Appends the contents of one UserBuffer to the end of this UserBuffer.
        /// </summary>
        /// <param name="other">The UserBuffer to append to this UserBuffer.</param>
        public void Append(ref UserBuffer other)
        {
            // For example, 3 bytes plus 2 bytes gives a new 5-byte array: this data at 0..2, the
            // other at 3..4.
            var newData = new byte[other.Length + Length];
            if (Length > 0)
                System.Array.Copy(m_data, newData, Length);
            if (other.Length > 0)
                System.Array.Copy(other.m_data, 0, newData, (int)Length, (int)other.Length);
            // The array is replaced rather than grown, so copies of this struct made earlier keep
            // the old contents.
            m_data = newData;
        }

        /// <summary>
        /// Determines whether the specified UserBuffer is equal to this instance.
        /// </summary>
        /// <param name="other">The UserBuffer to compare to this UserBuffer.</param>
        /// <returns>
        ///   <c>true</c> if the specified UserBuffer is equal to this one; otherwise, <c>false</c>.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(ref UserBuffer other)
        {
            // Two empty buffers compare equal even if one array is null and the other is
            // zero-length.
            var length = Length;
            if (length != other.Length)
                return false;
            for (uint n = 0; n < length; ++n)
                if (m_data[n] != other.m_data[n])
                    return false;
            return true;
        }
    }
}
