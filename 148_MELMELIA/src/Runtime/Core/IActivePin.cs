using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.Runtime
{
    /// <summary>
    /// A pin the runtime can drive or read: a boundary-scan pin of a device on the chain
    /// (<see cref="RTPin"/>) or a pin of external test hardware. Set and read calls return
    /// whether anything changed (SetOutput, SetEnable) or whether the value could not be read
    /// (Read).
    /// </summary>
    public interface IActivePin : IHasKey
    {
        RTComponent Component { get; }
        string PinNum { get; }
        string Name { get; }
        string DisplayName { get; }

        RTNet Net { get; set; }
        RTCoupledNet CoupledNet { get; set; }
        RTSimpleNet SimpleNet { get; }

        bool IsOutputCapable { get; }
        bool IsOutputReady { get; }
        bool IsInputCapable { get; }
        bool IsInputReady { get; }
        bool IsBufferPin { get; }
        bool IsTristateOutputPin { get; }
        bool IsBidir { get; }
        bool IsSelfMonitoringOutput { get; }
        bool IsAcPin { get; }
        bool IsAcReadable { get; }
        bool IsAcInputReady { get; }
        bool IsLimitedConcurrencyPin { get; }
        bool IsInterBoardConnectorPin { get; }
        bool IsEnabled { get; }
        bool IsOutputtingTrstConst { get; }
        int ExternalPinIndex { get; set; }

        ConnTestArray<CTPinInfo> ConnTest { get; }

        bool SetOutput(bool value);
        bool SetCompatibleOutput(bool value, RTComponent testDevice);
        bool SetEnable(bool enable);
        void MarkTrstConstPinEnabled(bool constantValue);
        bool WhatWouldSetOutputReturn(bool value);
        bool WhatWouldSetEnableReturn(bool enable);
        bool Read(out bool value);
        bool ReadOutput();
        bool ReadACReceiverVal(out bool value);
        bool SetDefaultInputValue(bool value);
        void NotifyRead();
        void SetACMode(CTMode mode);
        bool CheckClass(BoardType type);
    }
}

namespace MELMELIA.Runtime.ExternalHardware
{
    /// <summary>A pin of external test hardware (probe, fixture pin).</summary>
    public interface IExternalPin
    {
        string HardwareName { get; }
        int ExternalPinIndex { get; set; }
        DriveValue OutputValue { get; }
        bool IsEnabled { get; }
        void LiftProbe(bool lift);
        void RevertValues();
        void UpdatePrevValues();
    }

    /// <summary>
    /// External test hardware on a board (XJLink2 pins, flying probe, bed of nails): its state
    /// machine of loading, preloading and applying pin values, and reading them back.
    /// </summary>
    public interface IExternalHardware
    {
        string Name { get; }
        ExternalHardwareStateMachine.HardwareState State { get; }
        ExternalHardwareStateMachine.ReadingState ReadState { get; }
        bool AvailableForTest { get; set; }
        int ScanCount { get; }

        /// <summary>Whether its pin changes go out in step with the XJLink's scans (its own pins), not on their own.</summary>
        bool IsLinkSynchronised { get; }

        void Initialise(Output.IOutputHandler outputHandler = null);
        void SetSafeValues();
        void Read();
        void ClearReadCache();
        void PreloadData();
        void ApplyChanges();
        void DiscardChanges();
        void Shutdown();
        void DisableHwAccess();
        void RestoreHwAccess();

        /// <summary>Groups pins that the hardware can drive at the same time.</summary>
        System.Collections.Generic.IEnumerable<System.Collections.Generic.HashSet<IActivePin>> SplitIntoSimultaneousDriveSets(
            System.Collections.Generic.HashSet<IActivePin> points, System.Collections.Generic.Dictionary<IActivePin, DriveValue> constantDrivers);

        void PositionProbes(System.Collections.Generic.IEnumerable<IActivePin> pins);
    }
}
