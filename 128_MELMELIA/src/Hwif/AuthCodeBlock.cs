using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Hwif
{
    // Authentication Code Block: Holds 20 AuthCodes.
    internal class AuthCodeBlock
    {
        bool m_isDirty = false;
        public const int Count = 20;

        byte[] m_data;
        /// <summary>
        /// This returns the live internal array, so writes made through it do not set IsDirty.
        /// </summary>
        public byte[] RawData { get { return m_data; } }

        public bool IsDirty
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_isDirty; }
        }

        ////////////////////////////////////////////////////////////////////////
        // Construct from a block of datas. 
        public AuthCodeBlock(byte[] data)
        {
            // The block must be exactly Count slots of AuthCode.Size bytes each; any other length
            // is rejected before copying.
            if (data.Length != AuthCode.Size * Count) throw new ArgumentException("Invalid authcode block size", nameof(data));

            // Copying means later changes to the caller's array do not reach this block.
            m_data = new byte[AuthCode.Size * Count];
            Array.Copy(data, m_data, (int)data.Length);
        }

        ////////////////////////////////////////////////////////////////////////
        // Query slot to see if it's valid
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsValid(int slot)
        {
            // Casting to uint makes a negative slot wrap to a large value, so one comparison
            // rejects both negatives and values of Count or more.
            if ((uint)slot >= (uint)Count)
                throw new ArgumentOutOfRangeException(nameof(slot));

            int offset = GetSlotOffset(slot);

            // Check header is well-formed
            if (m_data[offset + 23] != 0xff ||
                IsUniformValue(offset, 0x00) ||
                IsUniformValue(offset, 0xff))
            {
                return false;
            }
            return true;
        }



        ////////////////////////////////////////////////////////////////////////
        // Set slot to contain specified code
        public void SetCode(int slot, AuthCode code)
        {
            if ((uint)slot >= (uint)Count)
                throw new ArgumentOutOfRangeException(nameof(slot));

            // The whole slot is overwritten and nothing is checked, so a malformed code can be
            // stored and will then fail IsValid.
            Array.Copy(code.RawData, 0, m_data, slot * AuthCode.Size, AuthCode.Size);
            m_isDirty = true;
        }



        ////////////////////////////////////////////////////////////////////////
        // De-activate slot 
        public void Invalidate(int slot)
        {
            if ((uint)slot >= (uint)Count)
                throw new ArgumentOutOfRangeException(nameof(slot));

            // Clearing only the marker byte at offset 23 is enough for IsValid to report false;
            // the rest of the slot's bytes are left as they were.
            m_data[slot * AuthCode.Size + 23] = 0;
            m_isDirty = true;
        }



        ////////////////////////////////////////////////////////////////////////
        // Checks the code section of the block - valid codes are a non-uniform section
        // Returns TRUE if the range only contains specified value
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsUniformValue(int codeOffset, int value)
        {
            int end = codeOffset + AuthCode.Size;
            for (int i = codeOffset; i < end; i++)
                if (m_data[i] != value) return false;

            return true;
        }

        ////////////////////////////////////////////////////////////////////////
        // Return offset of code slot in data block
        private static int GetSlotOffset(int slot)
        {
            if ((uint)slot >= (uint)Count)
                throw new ArgumentOutOfRangeException(nameof(slot));
            // Slots are packed back to back, so slot 3 starts at 3 * AuthCode.Size.
            return slot * AuthCode.Size;
        }
    }
}
