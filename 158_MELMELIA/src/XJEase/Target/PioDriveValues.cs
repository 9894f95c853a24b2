using System;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// Three independent masks in which bit n-1 stands for pin n. Nothing here clears a bit, so a
    /// pin set twice can appear in more than one mask.
    /// </summary>
    public class PioDriveValues
    {
        public uint SetMask => m_set;
        public uint ClearMask => m_clear;
        public uint InputMask => m_input;

        private uint m_set, m_clear, m_input;

        /// <summary>
        /// Any nonzero value drives the pin high.
        /// </summary>
        public void SetPin(uint pinNum, IntValue value)
        {
            if (value.IsZero)
            {
                SetPinLow(pinNum);
            }
            else
            {
                SetPinHigh(pinNum);
            }
        }

        public void SetPinHigh(uint pinNum)
        {
            var pinShift = GetMask(pinNum);
            m_set |= pinShift;
        }

        public void SetPinLow(uint pinNum)
        {
            //~= no. of pio pins... Using uints for ease of comparison everywhere else, there's no point in mucking about with bit arrays when we're almost always dealing
            //   with the whole thing anyway.
            var pinShift = GetMask(pinNum);
            m_clear |= pinShift;
        }

        public void SetPinInput(uint pinNum)
        {
            var pinShift = GetMask(pinNum);
            m_input |= pinShift;
        }

        private static uint GetMask(uint pinNum)
        {
            // Only pins 1 to 20 are valid: pin 1 is bit 0 (0x1) and pin 20 is bit 19 (0x80000).
            if (pinNum < 1 || pinNum > 20)
            {
                throw new ArgumentOutOfRangeException(nameof(pinNum));
            }
            return 1U << ((int)pinNum - 1);
        }
    }
}
