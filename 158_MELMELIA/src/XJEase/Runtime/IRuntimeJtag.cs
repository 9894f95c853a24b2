/*
 * Gathers a runtime's JTAG-side operations. These cover access to the chain and its configuration
 * and checks made before an operation. They also cover raw JTAG and SWD blocks, each with an enter
 * call and a leave call, and raw SWD transfers with port reads and writes. The rest are the
 * connection test, waveform recording, simulation setup and cleanup, and flushing of pending work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ConnectionTest;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase.Target;


namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// JTAG-related operations supported by both RuntimeJtag and ITargetJtag
    /// without calling on a layer above RuntimeJtag.
    /// </summary>
    internal interface IRuntimeJtag
    {
        JtagChain Chain { get; }

        JtagConfiguration Config { get; }

        RawJtagState RawState { get; set; }

        bool FirstAccess { get; set; }

        bool FirstAccessEnabled { get; }

        IntValue SafeBitstream { get; }

        bool InTrst { get; }

        IEnumerable<RTComponent> ExternalComponents { get; }

        void CheckJtagAccess(bool preserveSwdMode = false);

        void CheckChain (out uint deviceCount);

        /// <summary>
        /// Both allow flags default to false, so a caller must opt in explicitly to use the
        /// operation in holdoff or inside a raw JTAG block.
        /// </summary>
        void ValidateOperation(string opDescription, bool allowedInHoldoff = false, bool allowedInRawJtag = false);

        // Raw JTAG interface
        bool InRawJtagBlock { get; }
        bool EnterRawJtagBlock();
        bool LeaveRawJtagBlock();
        void SetPioUsed();
        void RestoreJtagPins();

        // Raw SWD interface
        void SwdRawSend(IntValue length, IntValue data);
        IntValue SwdRawReceive(IntValue length);
        /// <summary>
        /// When ap is true an access port is selected, and when false a debug port, matching the
        /// SWD APnDP bit.
        /// </summary>
        IntValue SwdRead(bool ap, IntValue address);
        void SwdWrite(bool ap, IntValue address, IntValue data);

        // SWD Mode
        bool InSwdBlock { get; }
        bool EnterSwdBlock ();
        bool LeaveSwdBlock();

        // SWD Mode, for internal use. Sends instruction to XJLink
        void EnableSwdMode();
        void DisableSwdMode();

        // Connection test
        int RunConnTest(ConnectionTest.CTDebugLevel outputLevel, out List<string> errorList, out uint nets, out uint pins);



        bool Disposed { get; }

        /// <summary>
        /// Both arguments have defaults, so a bare call saves waveform data with no location and no
        /// PIO read value.
        /// </summary>
        void SaveWaveformData(FileLocation location = default, IntValue pioReadData = default);
        void UpdateWaveformScanCounts();
        void MarkWaveformScanEvent(WaveformScanEvents @event);
        void SetWaveformCurrentLocation(FileLocation location);
        void ClearWaveformCurrentLocation();



        int ModuleDepth { get; set; }

        bool IsDynamicChain { get; }

        void PrepareInvalidChainForRead();

        void SetupForSimulation();
        void CleanupAfterSimulation();

        void Flush(Action action=null);
        void FlushIfInHoldoff(Action action=null);
        /// <summary>
        /// This generic Flush returns whatever the supplied function returns, so a caller gets a
        /// result from the same call.
        /// </summary>
        T Flush<T>(Func<T> action);
    }
}
