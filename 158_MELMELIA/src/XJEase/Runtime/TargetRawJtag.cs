/*
 * Implements raw JTAG operations for XJEase scripts on top of the runtime JTAG chain and its
 * hardware handle. Start opens a raw block and stores a new RawJtagState on m_jtag, and End
 * disposes it. The stores, loads and scans all rely on that shared state. Stores write bits into
 * the hardware DR and IR datasets, and Scan queues asynchronous scans whose pending counts live in
 * the state. Loads wait on those scans before reading the captured data. Per-device access finds a
 * device's slice by summing the per-device lengths that come before it in scan order.
 */
using System;

using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Hwif;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime
{
    public class TargetRawJtag : ITargetRawJtag
    {
        private readonly IRuntimeJtag m_jtag;
        private readonly IRuntimeIo m_io;
        private readonly IRuntimeCircuitQuery m_circuitQuery;
        /// <summary>
        /// Wait uses this as the largest chunk it can clock in one hardware call.
        /// </summary>
        private readonly IntValue MaxInt = new IntValue(uint.MaxValue);

        internal TargetRawJtag(IRuntimeJtag jtag, IRuntimeIo io, IRuntimeCircuitQuery circuitQuery)
        {
            m_jtag = jtag;
            m_io = io;
            m_circuitQuery = circuitQuery;
        }

        #region ITargetRawJtag Members

        public void Start()
        {
            // Validation only runs when no raw block is open yet.
            if (!m_jtag.InRawJtagBlock)
                m_jtag.ValidateOperation("initialise raw JTAG", false, true);

            m_jtag.CheckJtagAccess(false);
            // If EnterRawJtagBlock reports false, Start returns without building a RawJtagState.
            if (!m_jtag.EnterRawJtagBlock())
                return; // Do not create a RawJtagState

            // From now on we must have matching Start/End calls to tidy up. If we don't it's an internal error.
            System.Diagnostics.Trace.Assert(m_jtag.RawState == null);
            HardwareHandle hwif = m_jtag.Chain.Hwif;
            // Checkpoint the hardware's asynchronous work before the raw state is created and the
            // chain is switched into raw mode.
            hwif.AsyncCheckpoint();

            // The state is stored on m_jtag, and every later raw call reaches it through
            // m_jtag.RawState.
            RawJtagState state = m_jtag.RawState = new RawJtagState(m_jtag.Chain, m_io);
            m_jtag.Chain.StartRaw();
            // Seed the hardware datasets with the last shifted-out DR and IR values, so a store
            // that covers only part of a chain keeps the other bits as they were last driven.
            for (uint i = 0; i < state.LastDr.ChainLength; ++i)
                hwif.Dr.SetCell(i, state.LastDr.GetOutCell(i));
            for (uint i = 0; i < state.LastIr.ChainLength; ++i)
                hwif.Ir.SetCell(i, state.LastIr.GetOutCell(i));
        }

        public void End(bool succeeded)
        {
            System.Diagnostics.Trace.Assert(m_jtag.InRawJtagBlock);
            System.Diagnostics.Trace.Assert(m_jtag.RawState != null);
            // The state is torn down only when LeaveRawJtagBlock returns true; otherwise RawState
            // stays in place.
            if (m_jtag.LeaveRawJtagBlock())
            {
                if (succeeded)
                {
                    // If the JTAG execution succeeded then the boundary scan values obtained
                    // after execution are appropriate for the current profile.
                    int i = 0;
                    // DrLengths is paired with the components by position, so index i must follow
                    // ComponentScanOrder.
                    foreach (RTComponent c in m_jtag.Chain.ComponentScanOrder)
                    {
                        c.LastBoundaryLength = (int)m_jtag.RawState.DrLengths[i];
                        ++i;
                    }
                    m_jtag.RawState.Dispose();
                    m_jtag.RawState = null;
                    m_jtag.Chain.EndRaw();
                    if (!m_jtag.Chain.IsDynamicChain) // In XJEase dynamic chains we may afterwards change to a different chain, so don't force the next scan of this one.
                        m_jtag.Chain.ForceNextScan = true; // Ensure the JTAG chain is resynchronised
                }
                else
                {
                    // A failed block drops the state but skips Chain.EndRaw, the boundary length
                    // update and the forced rescan.
                    m_jtag.RawState.Dispose();
                    m_jtag.RawState = null;
                }
            }
        }

        public void SetDrChainLength(IntValue length)
        {
            // Setting the total length directly clears the per-device length table, so earlier
            // device slices no longer describe the chain.
            m_jtag.Chain.Hwif.DrLength = length.GetValue32();
            m_jtag.RawState.ClearDrLengths();
        }

        public void SetIrChainLength(IntValue length)
        {
            m_jtag.Chain.Hwif.IrLength = length.GetValue32();
            m_jtag.RawState.ClearIrLengths();
        }

        /// <summary>
        /// When no range is given, the store covers the whole chain from bit 0. A range running
        /// past the chain end grows the chain to cover it and never shrinks it.
        /// </summary>
        public void ChainStore(bool isDr, IntValue value, BitRange? range)
        {
            CheckForExternalHardwareOnlyProfile();
            HardwareHandle hwif = m_jtag.Chain.Hwif;
            uint chainlength = isDr ? hwif.DrLength : hwif.IrLength;
            Hwif.DataSet dataset = isDr ? hwif.Dr : hwif.Ir;

            uint start, count;
            bool valueRangeSpecified = false;
            // GetRangeValues fills start and count, and its result decides whether the value is
            // cut to count bits further down.
            if (range.HasValue)
                valueRangeSpecified = range.Value.GetRangeValues(out start, out count);
            else
            {
                start = 0;
                count = chainlength;
            }

            // Example: with chain length 8, start 6 and count 4, the chain grows to 10 bits.
            if (start + count > chainlength)
                if (isDr)
                    hwif.DrLength = start + count;
                else
                    hwif.IrLength = start + count;

            // Keep only the low count bits of the value.
            if (valueRangeSpecified)
                value = value.Select(0, count, true);

            CopyBitsIntoDataset(value, dataset, start, count);
        }

        public IntValue ChainLoad(bool isDr)
        {
            CheckForExternalHardwareOnlyProfile();
            // Waits for pending scans of this register and throws if none has been done.
            PrepareForReading(isDr);

            // Reads the captured data from the last scan, not the hwif datasets that the stores
            // write.
            Hwif.DataSet dataset = isDr ? m_jtag.RawState.LastDr : m_jtag.RawState.LastIr;
            uint count = dataset.ChainLength;
            IntValueBuilder builder = new IntValueBuilder(count);
            // Cell i becomes bit i, and any nonzero cell reads as 1.
            for (uint i = 0; i < count; ++i)
                builder[i] = dataset.GetCell(i) != 0;
            return builder;
        }

        private void PrepareForReading(bool isDr)
        {
            m_jtag.FlushIfInHoldoff(() =>
            {
                // Waits on pending scans of the chosen register; Scan raises these counts before
                // it queues each scan.
                m_jtag.RawState.WaitPending(isDr);
                // Reading is refused until at least one scan of that register has been recorded in
                // the state.
                if (isDr && !m_jtag.RawState.DrScanned ||
                    !isDr && !m_jtag.RawState.IrScanned)
                {
                    throw new XJEaseRuntimeException(
                        String.Format("{0} data cannot be returned until {1} has occurred.",
                        isDr ? "DR" : "IR", isDr ? "a Data Register Scan (DRSCAN)" : "an Instruction Register Scan (IRSCAN)"));
                }
            });
        }

        public void DeviceStoreValue(bool isDr, StringValue deviceRef, IntValue value, IntValue width)
        {
            int selection_index = GetDeviceIndex(deviceRef);
            DeviceStore(isDr, selection_index, value, width.GetValue32());
        }

        public void DeviceStoreOpcode(StringValue deviceRef, StringValue opcode)
        {
            int selection_index = GetDeviceIndex(deviceRef);
            RTComponent component = m_jtag.Chain.ComponentScanOrder[selection_index];
            string instrName = opcode.Value;
            var instruction = component.Bsdl.Instructions[instrName];
            // An opcode name that the device's BSDL does not define is reported with the device
            // reference.
            if(instruction == null)
                throw new XJEaseRuntimeException(String.Format("Instruction '{0}' not found for device '{1}'.", instrName, deviceRef.Value));
            // Opcodes always go to the IR, using the opcode's own width as the device slice width.
            DeviceStore(false, selection_index, instruction.Opcode, instruction.Opcode.Width);
        }

        private void DeviceStore(bool isDr, int deviceIndex, IntValue value, uint newWidth)
        {
            HardwareHandle ValueHwif = m_jtag.Chain.Hwif;
            Hwif.DataSet dataset = isDr ? ValueHwif.Dr : ValueHwif.Ir;
            uint[] lengths = isDr ? m_jtag.RawState.DrLengths : m_jtag.RawState.IrLengths;
            uint totallength = isDr ? ValueHwif.DrLength : ValueHwif.IrLength;
            // oldWidth is the device's current slice length in the per-device table.
            uint oldWidth = lengths[deviceIndex];
            // When neither the caller nor the table gives a width, the value's own width is used.
            if (newWidth == 0 && oldWidth == 0)
                newWidth = value.Width;
            // A nonzero width replaces the table entry; a zero width keeps the old slice length.
            if (newWidth > 0)   // If it's still zero we'll use oldWidth (and copy no data bits)
                lengths[deviceIndex] = newWidth;
            else
                newWidth = oldWidth;

            uint totalWidth = 0;
            uint preceding_length = 0;
            // Sums every slice for the new total and only the earlier slices for this device's
            // offset; for lengths {3,5,2} and device 1, preceding_length is 3 and totalWidth is
            // 10.
            for (uint i = 0; i < m_jtag.RawState.CompCount; ++i)
            {
                totalWidth += lengths[i];
                if (i < (uint)deviceIndex)
                    preceding_length += lengths[i];
            }

            // When the slices no longer add up to the chain length, the chain is resized and the
            // bits around this device are moved.
            if (totalWidth != totallength)
            {
                // The clone keeps the old contents to copy from while the dataset is resized.
                using (Hwif.DataSet temp_ds = dataset.Clone(true))
                {
                    if(isDr)
                        ValueHwif.DrLength = totalWidth;
                    else
                        ValueHwif.IrLength = totalWidth;
                    // Bits before the device keep their positions; positions past the old chain
                    // end are filled with 0.
                    for (uint i = 0; i < preceding_length; ++i)
                        dataset.SetCell(i, i < temp_ds.ChainLength ? temp_ds.GetOutCell(i) : 0);
                    // Bits after the slice shift by newWidth minus oldWidth; with offset 3, old
                    // width 5 and new width 7, new cell 10 takes old cell 8.
                    for (uint i = preceding_length + newWidth; i < totalWidth; ++i)
                    {
                        uint n = i + oldWidth - newWidth;
                        dataset.SetCell(i, n < temp_ds.ChainLength ? temp_ds.GetOutCell(n) : 0);
                    }
                }
            }
            // The value fills exactly the device's recorded slice, starting at its offset.
            CopyBitsIntoDataset(value, dataset, preceding_length, lengths[deviceIndex]);
        }

        public IntValue DeviceLoad(bool isDr, StringValue deviceRef)
        {
            PrepareForReading(isDr);

            int selection_index = GetDeviceIndex(deviceRef);

            RawJtagState state = m_jtag.RawState;
            Hwif.DataSet dataset = isDr ? state.LastDr : state.LastIr;
            // Uses the lengths saved at the last scan, so device widths changed since then do not
            // move the slice being read.
            uint[] lengths = isDr ? state.LastDrLengths : state.LastIrLengths;
            uint index = 0;
            // The offset is the sum of the lengths of all devices earlier in scan order.
            for (uint i = 0; i < (uint)selection_index; ++i)
                index += lengths[i];
            uint count = lengths[selection_index];
            IntValueBuilder builder = new IntValueBuilder(count);
            for (uint i = index; i < index + count; ++i)
                builder[i - index] = dataset.GetCell(i) != 0;
            return builder;
        }

        public void Scan(bool isDr, JtagState jtagState)
        {
            CheckForExternalHardwareOnlyProfile();
            // Pins are restored before any check or scan is issued.
            m_jtag.RestoreJtagPins();
            Hwif.HardwareHandle hwif = m_jtag.Chain.Hwif;
            RawJtagState state = m_jtag.RawState;

            if (isDr)
            {
                if (hwif.DrLength == 0)
                    throw new XJEaseRuntimeException("Cannot do a zero-length scan");
                if (hwif.TapState == JtagState.Unknown)
                    throw new XJEaseRuntimeException("Cannot perform a DR scan before the JTAG state is known.");

                // The pending count is raised before the scan is queued, so a read issued straight
                // afterwards waits for it.
                System.Threading.Interlocked.Increment(ref state.DrPendingCount);
                hwif.AsyncScanDR(jtagState, hwif.MagicByteEnabled, state.DoneDr);
                // Records the current per-device lengths as those of this scan, for DeviceLoad.
                state.UpdateLastDrLengths();
            }
            else
            {
                if (hwif.IrLength == 0)
                    throw new XJEaseRuntimeException("Cannot do a zero-length scan");
                if (hwif.TapState == JtagState.Unknown)
                    throw new XJEaseRuntimeException("Cannot perform an IR scan before the JTAG state is known.");

                System.Threading.Interlocked.Increment(ref state.IrPendingCount);
                hwif.AsyncScanIR(jtagState, hwif.MagicByteEnabled, state.DoneIr);
                state.UpdateLastIrLengths();
            }
        }

        public void Scan2(bool isDr, StringValue stateName)
        {
            JtagState jtagState = ParseJtagState(stateName);
            Scan(isDr, jtagState);
        }

        public void GotoState(JtagState state)
        {
            CheckForExternalHardwareOnlyProfile();
            if (m_jtag.Chain.Hwif.TapState == JtagState.Unknown)
                throw new XJEaseRuntimeException("Cannot change JTAG state before the current JTAG state is known.");
            m_jtag.RestoreJtagPins();
            m_jtag.Chain.Hwif.GotoTapState(state);
        }

        public void GotoState2(StringValue stateName)
        {
            JtagState jtagState = ParseJtagState(stateName);
            GotoState(jtagState);
        }

        public void InState(JtagState state)
        {
            CheckForExternalHardwareOnlyProfile();
            // Only records the TAP state without clocking the chain; this is how an Unknown state
            // becomes known for Scan and GotoState.
            m_jtag.Chain.Hwif.TapState = state;
        }

        public void InState2(StringValue stateName)
        {
            JtagState jtagState = ParseJtagState(stateName);
            InState(jtagState);
        }


        public void Wait(IntValue clocks)
        {
            IntValue n = clocks;
            // Pins are restored only when there are clocks to issue.
            if (!clocks.IsZero)
                m_jtag.RestoreJtagPins();
            // Counts beyond 32 bits are clocked in chunks; for 2^32+5 clocks, one chunk of
            // uint.MaxValue is followed by 6 more.
            while (n > MaxInt)
            {
                m_jtag.Chain.Hwif.ClockChain(uint.MaxValue, true);
                n -= MaxInt;
            }
            uint n32 = n.GetValue32();
            if (n32 > 0)
                m_jtag.Chain.Hwif.ClockChain(n32, true);
        }

        public void GetFrequency(ref IntValue frequency)
        {
            Frequency freq = m_jtag.Chain.GetFrequency(m_jtag.FirstAccess && m_jtag.FirstAccessEnabled);
            frequency = new IntValue(freq.ToHz());
        }

        public void SetFrequency(IntValue freq)
        {
            // Rejects values wider than 32 bits, because only GetValue32 is passed on.
            if (freq.ValueWidth > 32)
                throw new XJEaseRuntimeException(String.Format("Invalid TCK frequency value: 0x{0}", freq.ToString(16)));
            m_jtag.FlushIfInHoldoff(() =>
            {
                using (new StoreScanData(m_jtag.Chain.Hwif))
                {
                    m_jtag.Chain.CheckFrequencyCanBeSet();
                    m_jtag.Chain.SetFrequency(Frequency.FromHz(freq.GetValue32()), FreqPriority.Xjease);
                }
            });
        }

        public IntValue Safe(StringValue deviceRef)
        {
            int ix = GetDeviceIndex(deviceRef);
            // Uses the chain's default DR lengths, not the raw state's table, to find the device's
            // slice of the safe bitstream.
            int[] lengths = m_jtag.Chain.DefaultDrLengths;

            uint index = 0;
            for (uint i = 0; i < ix; ++i)
                index += (uint)lengths[i];
            int length = lengths[ix];
            IntValue result = m_jtag.SafeBitstream;
            return result.Select(index, (uint)length);
        }

        public void SetBrokenChainDetection(IntValue enabled)
        {
            m_jtag.Chain.MagicByte = !enabled.IsZero;
        }

        public void GetBrokenChainDetection(ref IntValue enabled)
        {
            enabled = new IntValue(m_jtag.Chain.MagicByte);
        }

        #endregion

        private void CopyBitsIntoDataset(IntValue value, Hwif.DataSet dataset, uint start, uint count)
        {
            // Count rounded down to a multiple of 32; for count 70, two whole words copy 64 bits
            // and the last 6 go bit by bit.
            uint old_count = count & ~31U;
            uint start_i = 0;
            for (; start_i < old_count; start_i += 32)
            {
                uint word = value.GetWord(start_i / 32);
                for (uint n = 0; n < 32; ++n)
                {
                    // Bit n of word k goes to cell start + 32k + n, least significant bit first.
                    dataset.SetCell(start_i + n + start, (int)(word & 1));
                    word >>= 1;
                }
            }
            for (; start_i < count; start_i++)
                dataset.SetCell(start_i + start, value.GetBit(start_i) ? 1 : 0);
        }

        private int GetDeviceIndex(StringValue deviceRef)
        {
            string refString = deviceRef.Value;

            try
            {
                // The single parsed device is returned as a scan-order index, and parse errors are
                // rethrown as runtime exceptions.
                var parser = m_circuitQuery.CreateDeviceRangeParser();
                parser.ParseSingleDevice(refString);
                return parser.FirstDeviceScanOrder;
            }
            catch (ParseException px)
            {
                throw new XJEaseRuntimeException(px.Message, px);
            }
        }

        private static JtagState ParseJtagState(StringValue stateName)
        {
            JtagState jtagState;
            // Matching ignores case, and n_a and Unknown are refused as targets.
            if (!Enum.TryParse(stateName.Value, true, out jtagState) || jtagState == JtagState.n_a || jtagState == JtagState.Unknown)
                throw new XJEaseRuntimeException(String.Format("Invalid JTAG state: '{0}'.", stateName));
            return jtagState;
        }

        private void CheckForExternalHardwareOnlyProfile()
        {
            // Every raw operation that calls this needs at least one component on the chain.
            if (m_jtag.Chain.ComponentCount == 0)
                throw new XJEaseRuntimeException("Cannot perform JTAG operation in a profile with no JTAG chain.");
        }
    }
}
