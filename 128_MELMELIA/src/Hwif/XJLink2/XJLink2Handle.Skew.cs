/*
 * Programs the XJLink's per-signal timing skew, clock-input enables and I/O bank output voltages,
 * and prepares a JTAG chain for auto-skew measurement. The TCK, TMS, TDI and TDO skew properties
 * copy each new value into every JTAG block config and raise a shared dirty flag. TDO is the
 * exception: its fine part goes into the pin config. The hardware itself is written later through
 * ApplySkew. PrepareChainForAutoSkew drops TCK to a safe frequency, resets and counts the chain,
 * then shifts a long instruction register. It restores the original frequency and default skew
 * afterwards whenever the hardware is still accessible. FindAutoSkewOffset locates a 32-bit marker
 * in captured data.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using MELMELIA.BitFile;
using MELMELIA.Common;
using MELMELIA.ExceptionHandling;
using MELMELIA.FileDebug;
using MELMELIA.Hwif.Common;
using MELMELIA.Hwif.XJLink2.Trace;
using MELMELIA.PinMap;

// Disable object allocation warnings
// warning CA1806 : MELMELIA.Hwif.XJLink.XJLink2Handle.XJLink2Handle(void*,MELMELIA.PinMap.PinMapping): New is an unused local
#pragma warning disable 1806

namespace MELMELIA.Hwif.XJLink2
{
    public abstract partial class XJLink2Handle : HardwareHandle, ITapIoProviderXJLink2, IPllRegistersIoProvider
    {
        #region Private Methods and Properties

        /// <summary>
        /// Clears the I2C error status on the XJLink.
        /// </summary>
        private void ClearI2cError()
        {
            // The StatusClear command with data 4 is submitted straight to Io, without the
            // running-queue check that SubmitSafeIoRequest performs.
            IoCommandData[] commands = { new IoCommandData(IoCommand.StatusClear, 4, 0) };
            var requestData = IoCommandData.CreateIoCommandRequest(Buffers, commands);
            AbortableEventAsyncRequest request = new AbortableEventAsyncRequest(this, requestData);

            Io.SubmitRequest(request, false);
            // Waits up to 3000 ms; a negative status after the wait is reported as a hardware
            // access failure.
            request.Wait(3000);
            if ((int)request.Status < 0)
            {
                throw new HardwareException("Failed to access the hardware");
            }
        }

        private void ApplyClockInputsEnabled(XJLink2ClockInputs enabledState)
        {
            // When the queue is missing or stopped only the field is updated;
            // DownloadFpgaIfRequired later reapplies m_clockInputsEnabled, so the cached value
            // still reaches the hardware.
            if (Io != null && Io.IsRunning)
            {
                // Checkpoints on both sides keep the clock-enable change apart from queued I/O
                // before and after it.
                Io.Checkpoint();
                IoCommandData[] commands = { new IoCommandData(IoCommand.ClkEnable, (int)enabledState, 0) };
                var requestData = IoCommandData.CreateIoCommandRequest(Buffers, commands);
                AbortableEventAsyncRequest request = new AbortableEventAsyncRequest(this, requestData, true);

                Io.SubmitRequest(request, false);
                request.Wait(3000);
                if ((int)request.Status < 0)
                {
                    throw new HardwareException("Failed to set the clock inputs enabled state to {0}", (int)enabledState);
                }

                Io.Checkpoint();
            }
            // Reached only when the write succeeded or was skipped, so a thrown failure leaves the
            // previous state recorded.
            m_clockInputsEnabled = enabledState;
        }

        internal XJLink2ClockInputs ClockInputsEnabled
        {
            get => m_clockInputsEnabled;
            // The private setter routes through ApplyClockInputsEnabled, so an assignment also
            // sends the command when the queue is running.
            private set => ApplyClockInputsEnabled(value);
        }

        internal SkewValue TckSkew
        {
            get => m_tckSkew;
            private set
            {
                // Equal values are skipped, so the dirty flag rises only on a real change.
                if (m_tckSkew != value)
                {
                    // Every JTAG block gets the same delay, phase and fine skew; only the config
                    // objects change here, and nothing is sent to the hardware until ApplySkew
                    // runs.
                    for (int i = 0; i < m_jtagBlocks.Length; i++)
                    {
                        m_jtagBlocks[i].TckSignalDelay = value.Delay;
                        m_jtagBlocks[i].TckPhaseShift = value.Phase;
                        m_jtagBlocks[i].TckFineSkew = value.Fine;
                    }

                    m_tckSkew = value;
                    m_skewIsDirty = true;
                }
            }
        }

        internal SkewValue TmsSkew
        {
            get => m_tmsSkew;
            private set
            {
                if (m_tmsSkew != value)
                {
                    for (int i = 0; i < m_jtagBlocks.Length; i++)
                    {
                        m_jtagBlocks[i].TmsSignalDelay = value.Delay;
                        m_jtagBlocks[i].TmsPhaseShift = value.Phase;
                        m_jtagBlocks[i].TmsFineSkew = value.Fine;
                    }

                    m_tmsSkew = value;
                    m_skewIsDirty = true;
                }
            }
        }

        internal SkewValue TdiSkew
        {
            get => m_tdiSkew;
            private set
            {
                if (m_tdiSkew != value)
                {
                    for (int i = 0; i < m_jtagBlocks.Length; i++)
                    {
                        m_jtagBlocks[i].TdiSignalDelay = value.Delay;
                        m_jtagBlocks[i].TdiPhaseShift = value.Phase;
                        m_jtagBlocks[i].TdiFineSkew = value.Fine;
                    }

                    m_tdiSkew = value;
                    m_skewIsDirty = true;
                }
            }
        }

        internal SkewValue TdoSkew
        {
            get => m_tdoSkew;
            private set
            {
                // Unlike the other three setters there is no outer equality guard: delay and phase
                // are written to every block each time, and the dirty flag depends on the per-pin
                // comparison and the value comparison below.
                for (int i = 0; i < m_jtagBlocks.Length; i++)
                {
                    m_jtagBlocks[i].TdoSampleDelay = value.Delay;
                    m_jtagBlocks[i].TdoPhaseShift = value.Phase;

                    // Blocks without a TDO pin receive only delay and phase, because fine TDO skew
                    // is an input-skew setting on the FPGA pin rather than a block field.
                    int? tdoPin = m_jtagBlocks[i].TdoPin;
                    if (tdoPin != null)
                    {
                        var srcPin = FpgaPin.FromConnectorIndex(tdoPin.Value);
                        if (m_pinConfig.get_InputSkew(srcPin) != value.Fine)
                        {
                            m_pinConfig.set_InputSkew(srcPin, value.Fine);
                            m_skewIsDirty = true;
                        }
                    }
                }

                // Catches changes to delay or phase that the per-pin fine-skew comparison cannot
                // see.
                if (m_tdoSkew != value)
                    m_skewIsDirty = true;
                m_tdoSkew = value;
            }
        }

        internal bool IsSkewDirty
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => m_skewIsDirty;
        }

        /// <summary>
        /// Resets all the skew values to their defaults.
        /// </summary>
        internal void ResetSkewValues()
        {
            // Default SkewValue instances go through the setters, so the block configs are updated
            // and the dirty flag is set if anything differed.
            TckSkew = new SkewValue();
            TmsSkew = new SkewValue();
            TdiSkew = new SkewValue();
            TdoSkew = new SkewValue();
        }

        private int SampleVRef(int pinNum)
        {
            int measuredVoltage = (int)GetPinVoltage((uint)pinNum);

            // Readings below 1000 are rejected; for example, 850 throws and 1000 is returned as it
            // is.
            if (measuredVoltage < 1000)
            {
                throw new HardwareException($"The reference voltage of {measuredVoltage}mV read on pin {pinNum} is less than the minimum supported by the XJLink ({1000}mV)");
            }

            return measuredVoltage;
        }

        private void SetOutputVoltages(int bank1, int bank2)
        {
            int regValue;
            int failureCount = 0;
            while (true)
            {
                try
                {
                    // Either bank being 0 means no voltage has been set since construction or
                    // NotifyPowerCycle, so the three initial register writes are sent first.
                    if (m_bank1Voltage == 0 || m_bank2Voltage == 0)
                    {
                        I2cWrite(192, 32, 16, false);
                        I2cWrite(192, 43, 32, false);
                        I2cWrite(192, 56, 11, false);
                    }

                    if (m_bank1Voltage != bank1 || m_bank2Voltage != bank2)
                    {
                        // This register follows the higher bank. With bank1 3300 and bank2 1800
                        // the result is (3300 + 800 - 850) / 100 = 32, which is clamped to 31.
                        regValue = (Math.Max(bank1, bank2) + 800 - 850) / 100;
                        if (regValue > 31)
                            regValue = 31;
                        else if (regValue < 0)
                            regValue = 0;
                        I2cWrite(192, 41, regValue, false);

                        // With bank1 3300 this gives (3300 - 950) / 100 = 23. Integer division
                        // truncates toward zero, so 900 gives 0 and 800 gives -1, which is clamped
                        // to 0.
                        regValue = (bank1 - 950) / 100;
                        if (regValue > 31)
                            regValue = 31;
                        else if (regValue < 0)
                            regValue = 0;
                        I2cWrite(192, 58, regValue, false);

                        // With bank2 1800 this gives (1800 - 950) / 100 = 8.
                        regValue = (bank2 - 950) / 100;
                        if (regValue > 31)
                            regValue = 31;
                        else if (regValue < 0)
                            regValue = 0;
                        // The last write of the sequence passes true, where the earlier writes
                        // pass false.
                        I2cWrite(192, 57, regValue, true);
                    }
                    break;
                }
                catch (I2cErrorException)
                {
                    // The whole sequence, including the initial writes, is retried. The sixth I2C
                    // failure throws, so there are at most six attempts.
                    if (++failureCount > 5)
                        throw new HardwareException("Error configuring the XJLink: an I2C write to PSU chip failed.");
                }
            }

            // The cached voltages change only after every write has succeeded, so after a thrown
            // failure the next call resends everything.
            if (m_bank1Voltage != bank1 || m_bank2Voltage != bank2)
            {
                m_bank1Voltage = bank1;
                m_bank2Voltage = bank2;
            }
        }

        private static sbyte FindAutoSkewOffset(DataSet dataset)
        {
            uint frameOffset = 0;
            // Tries each start bit in turn, comparing 32 consecutive captured cells against the
            // marker, least significant bit first.
            while (frameOffset < dataset.ChainLength - 32)
            {
                uint position = frameOffset;
                uint sample = AutoSkewMagicValue;
                for (; position < frameOffset + 32; position++)
                {
                    // Any non-zero cell counts as a 1.
                    int bit = (dataset.GetCell(position) == 0 ? 0 : 1);
                    if (bit != (sample & 1))
                        break;
                    sample >>= 1;
                }

                // If we have read out to the end the whole magic value has matched
                if (position >= frameOffset + 32)
                    return (sbyte)frameOffset;

                // A mismatch at any bit moves the window on by one. For example, if cells 5 to 36
                // match the marker bit for bit, offsets 0 to 4 fail and 5 is returned.
                frameOffset += 1;
            }

            // SByte.MinValue tells the caller that no offset matched.
            return SByte.MinValue;
        }

        /// <summary>
        /// Prepares the chain for auto-skew and, if required, detects
        /// the number of devices in the chain.
        /// </summary>
        /// <returns>The number of devices in the chain.</returns>
        private int PrepareChainForAutoSkew(int deviceCount)
        {
            // A deviceCount of 0 asks for the chain to be counted; any other value is returned
            // unchanged.
            int actualDeviceCount = deviceCount;
            Frequency originalFrequency = TckFrequency;
            bool failed = false;

            try
            {
                // TCK is capped at Frequency.SafeTck while skew is reset to defaults. This is the
                // same limit at or below which AutoSkew and ApplyDynamicFrequency use default
                // skew.
                var safeFreq = Frequency.SafeTck;
                if (TckFrequency > safeFreq)
                {
                    TckFrequency = Frequency.SafeTck;
                }
                ResetSkewValues();
                ApplySkew();
                Reset();

                // The cap is checked again after Reset, so counting and the IR scan run at no more
                // than SafeTck.
                Frequency freqSafe2 = Frequency.SafeTck;
                if (TckFrequency > freqSafe2)
                {
                    TckFrequency = Frequency.SafeTck;
                }
                if (deviceCount == 0)
                {
                    // A count of 0 means the chain could not be read, and it is reported as a
                    // broken chain.
                    actualDeviceCount = (int)CountDevices(CancellationToken.None);
                    if (actualDeviceCount == 0)
                    {
                        throw new BrokenChainException("AutoSkew failed - unable to determine how many devices are in the chain");
                    }
                }
                Ir = GetDataSet(DataSetType.Ir, Ir.OutSize, Ir.InSize);
                // Allows sixteen 32-bit words beyond one word per device; for example, 2 devices
                // give (2 + 16) * 32 = 576 bits.
                IrLength = (uint) ((actualDeviceCount + 16) * 32);

                var tmp = Ir;
                // Every bit of the instruction range is set to true before the scan, which ends in
                // Idle.
                tmp.SetChainRange(0, IrLength, true);
                AsyncScanIR(JtagState.Idle, false, null);
            }
            catch (Exception)
            {
                // Recorded so the finally block can tell whether an exception is already
                // propagating.
                failed = true;
                throw;
            }
            finally
            {
                // Restoration runs only while the hardware is accessible; it puts back the
                // caller's frequency and default skew whether or not the preparation succeeded.
                if (CanAccess)
                {
                    try
                    {
                        TckFrequency = originalFrequency;
                        ResetSkewValues();
                        ApplySkew();
                    }
                    catch (Exception)
                    {
                        // A restore failure is rethrown only when preparation succeeded, so it
                        // never replaces the original exception.
                        if (!failed)
                            throw;
                    }
                }
            }
            // Keeps this handle reachable until the hardware work above has finished.
            GC.KeepAlive(this);
            return actualDeviceCount;
        }
        #endregion
    }
}
#pragma warning restore 1806
