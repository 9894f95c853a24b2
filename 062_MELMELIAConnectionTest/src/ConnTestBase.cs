/*
 * Drives and reads the nets of a boundary-scan connection test through a JTAG chain and optional
 * external hardware pins. The set methods pick a net list by CTMode and resolve each net's level
 * from its CTNetInfo for that mode: its constant value, pull category and Driven entry. They write
 * that level to output-ready pins and force a scan through ScanForcedAndUpdateExternalHardware
 * after every MaxSetNets nets. RecordOutputs and ReadInputs then store what each pin wrote and
 * read for a test number. Logic blocks go through SetBlockValuesOntoNets, which first asks
 * CheckBlockValuesCanBeDriven. GenerateOnly suppresses scanning and reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.ExternalHardware;
using MELMELIA.Runtime.Realtime;
using MELMELIA.Runtime.CondDriver;
using System.ComponentModel;
using MELMELIA.Runtime.SignalGenerator;
using MELMELIA.CircuitAnalysis.ConnTest;
using CPinVal = MELMELIA.Common.TTPinVal;

namespace MELMELIA.ConnectionTest
{
    public abstract partial class ConnTestBase
    {
        #region Members
        /// <summary>
        /// When true, CheckAbort throws RuntimeInterruptedException, so a run stops at the next
        /// place that calls CheckAbort.
        /// </summary>
        protected bool m_aborted;

        internal protected bool ShowDevelopmentWarnings;

        //logic test only
        protected List<RTComponent> m_dot6PulseDevices;
        protected List<RTComponent> m_dot6TrainDevices;

        #endregion
        #region Protected Properties

        internal protected UInt32 CircuitTTest { get; set; }
        internal protected int Dot6NumTckPulses { get; set; }
        /// <summary>
        /// Source of MaxSetNets; it must be assigned before any set method runs, because the
        /// MaxSetNets getter reads it on every net.
        /// </summary>
        internal protected ConnTestConfig Config { get; protected set; }

        #endregion
        #region Internal Properties

        /// <summary>
        /// Net list used for driving, recording and reading in every mode except Dot6, and by
        /// SetLogicTestOutput whatever the mode.
        /// </summary>
        internal protected List<RTNetBase> AllActiveNets;
        internal protected List<RTNetBase> AllNetsForDot6Tests;
        /// <summary>
        /// Dot6 counterpart of AllActiveNets in SetOutputFromDrivenValue, SetOutput, RecordOutputs
        /// and both read methods.
        /// </summary>
        internal protected List<RTNetBase> AllActiveNetsInDot6Tests;
        internal protected List<RTNetBase> ActiveNets;
        /// <summary>
        /// Visited by SetInputValueOnAllReadableACPins in Jtag mode only.
        /// </summary>
        internal protected List<RTNetBase> AllJtagNets;

        internal protected List<RTNetBase> DriveableNets;
        internal protected List<RTNetBase> DriveableDot6Nets;
        /// <summary>
        /// Used instead of the Jtag list for default AC inputs in every non-Jtag mode, and by
        /// SetPullNetsForDriveStop in Dot6 mode.
        /// </summary>
        internal protected List<RTNetBase> JtagDot6Nets;

        /// <summary>
        /// SetBufNets drives these lists, inverting the level for nets that are also in the
        /// matching negative set.
        /// </summary>
        internal protected List<RTNetBase> BufferNets;
        internal protected HashSet<RTNetBase> NegativeBufferNets;
        internal protected List<RTNetBase> OutputOnlyAndBufferJtagNets;
        internal protected List<RTNetBase> BufferDot6Nets;
        internal protected HashSet<RTNetBase> NegativeBufferDot6Nets;

        /// <summary>
        /// Appended to the nets that RecordOutputs records; the set and read methods do not visit
        /// these nets.
        /// </summary>
        internal protected List<RTNetBase> TrstConstNets;
        internal protected List<RTNetBase> LogicNets;
        internal protected HashSet<RTNet> RefTermNets;

        internal protected List<RTNetBase> UncontrollableInDynamicChain;
        internal protected List<RTNet> NetsReturnedToNormalConnTest;

        internal protected List<RTCell> CommonControls;
        internal protected Dictionary<RTNetBase, RTNetBase> DiffInputNets;
        internal protected Dictionary<RTNetBase, RTNetBase> DiffInputDot6Nets;

        /// <summary>
        /// Components whose boards are checked for external hardware by
        /// ScanForcedAndUpdateExternalHardware and SetAllPinsDisableNoConstant.
        /// </summary>
        internal protected List<RTComponent> ExternalComponents;

        /// <summary>
        /// Hardware in this list keeps its pin enables as they are in SetAllPinsDisableNoConstant.
        /// </summary>
        internal protected List<IExternalHardware> ExternalIctMachines;

        /// <summary>
        /// Master switch for external pins: when false, HardwareTypeIsBeingUsed returns false for
        /// every board, no hardware is preloaded before a scan and external pins are not disabled.
        /// </summary>
        internal protected bool UseExternalPins;
        /// <summary>
        /// Each of these flags admits one family of board types in HardwareTypeIsBeingUsed;
        /// Lunatron boards need no flag of their own.
        /// </summary>
        internal protected bool UseXJLinkPins;
        internal protected bool UseSpeaPins;
        internal protected bool UseApiXJLinkPins;
        internal protected bool UseTakayaPins;

        internal protected bool DoLogicTest;
        internal protected bool DoDot6Test;

        internal protected uint MaxNoDrivers;
        internal protected uint MaxNoDot6Drivers;

        /// <summary>
        /// Stores the maximum number of driver nets used when driving a logic block.
        /// </summary>
        internal protected int MaxNoLogicDrivers;

        internal protected int MaxBlockNodes;

        /// <summary>
        /// Passed to Chain.Hwif.ClockChain after each forced scan; 0 skips that extra clocking.
        /// </summary>
        protected UInt32 m_postScanDelay;

        /// <summary>
        /// Batch size for the set methods: after this many driven nets a scan is forced and the
        /// counter restarts at 0. A Config.MaxNets of 0 means no intermediate scan is forced.
        /// </summary>
        internal protected int MaxSetNets
        {
            get { return Config.MaxNets; }
        }

        /// <summary>
        /// When true, ScanForcedAndUpdateExternalHardware, ReadInputs and
        /// ReadFullFuncExternalPinInputs return at once, so values are computed and recorded
        /// without scanning or reading pins.
        /// </summary>
        internal protected bool GenerateOnly;

        #endregion
        #region Public

        /// <summary>
        /// JTAG chain used for forced scans, for reading shared-cell outputs in RecordOutputs, for
        /// the post-scan clocking and for global disabling; it must be set before any of these run.
        /// </summary>
        public JtagChain Chain;
        public bool DisplayProgress;

        #endregion

        #region Internal Control Methods

        /// <summary>
        /// Virtual entry point for components that by default defers to the component's board, so a
        /// derived class can change the decision per component.
        /// </summary>
        internal protected virtual bool HardwareTypeIsBeingUsed(RTComponent c)
        {
            return HardwareTypeIsBeingUsed(c.Board);
        }

        /// <summary>
        /// Routes a pin through its component, so an override of the component overload also
        /// applies to pins.
        /// </summary>
        protected bool HardwareTypeIsBeingUsed(IActivePin p)
        {
            return HardwareTypeIsBeingUsed(p.Component);
        }

        internal protected bool HardwareTypeIsBeingUsed(RTBoard b)
        {
            // No board counts as in use when external pins are off or its hardware is not
            // available for test; this check comes before any type test.
            if (!UseExternalPins || !b.ExternalHardware.AvailableForTest)
            {
                return false;
            }

            //Each switch by case below needs to correspond with a type to pin function used in the SetBuffConstPin function
            if (UseXJLinkPins && b.Type == ExternalHardwareType.ExtendableXJLowVoltage)
            {
                return true;
            }
            else if (UseSpeaPins)
            {
                // Once UseSpeaPins is set, this branch is taken for any board type, so only the
                // two SPEA types return true and the ApiXJLink, Takaya and Lunatron branches below
                // are not reached.
                if (b.Type == ExternalHardwareType.LaptopSpeaSuperFast || b.Type == ExternalHardwareType.LaptopSpeaSuperFast2) //SPEA are here to allow an logic analysis access comp only to be used for tracepoints
                {
                    return true;
                }
            }
            else if (UseApiXJLinkPins && b.Type == ExternalHardwareType.ApiXJLink)
            {
                return true;
            }
            else if (UseTakayaPins && b.Type == ExternalHardwareType.Takaya)
            {
                return true;
            }
            else if (b.Type == ExternalHardwareType.Lunatron || b.Type == ExternalHardwareType.LunatronFPGA)
            {
                // Lunatron boards count as in use whenever external pins are on and the hardware
                // is available, provided the SPEA branch above was not taken.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the pin's enable comes from a common control cell that also controls
        /// the JTAG default driver of a net with a real constant value, because toggling that
        /// shared cell would switch the constant driver as well. SetValueCore uses this before
        /// disabling a pin. Pins that are not RTPins, and RTPins without a common control cell,
        /// always pass. The Jtag entry is checked whatever mode the caller is in.
        /// </summary>
        protected static bool ComCtrlConstCheck(IActivePin pin)
        {
            var rp = pin as RTPin;
            if (rp != null && rp.ScanCellC != null && rp.ScanCellC.IsCommonControl)
            {
                foreach (RTPin cp in rp.ScanCellC.ControlledPins)
                {
                    // A controlled pin whose net has no Jtag entry is passed over rather than
                    // causing a refusal.
                    if (cp.Net.IsConstantNet && cp.Net.ConstantValue != DriveValue.UseFloatSetting && cp.Net.ConnTest[CTMode.Jtag] != null && cp == cp.Net.ConnTest[CTMode.Jtag].DefaultDriver)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Logic-test form of ComCtrlConstCheck that uses the caller's mode. Besides constant-net
        /// default drivers, it also refuses when a pin sharing the common control cell is the
        /// default driver of a net in a logic block that is driven, not Unused, at testNo. A
        /// disable through the shared cell would then drop that drive too. Pins without a common
        /// control cell always pass.
        /// </summary>
        internal protected bool ComCtrlLogicCheck(IActivePin pin, CTMode mode, int testNo)
        {
            var rp = pin as RTPin;
            if (rp != null && rp.ScanCellC != null && rp.ScanCellC.IsCommonControl)
            {
                CTNetInfo ctInfo;
                foreach (RTPin rtp in rp.ScanCellC.ControlledPins)
                {
                    ctInfo = rtp.Net.ConnTest[mode];
                    if (rtp.Net.IsConstantNet && rtp.Net.ConstantValue != DriveValue.UseFloatSetting && rtp == ctInfo.DefaultDriver)
                    {
                        return false;
                    }
                    else if (rtp.Net.LogicBlocks.Count > 0)
                    {
                        if (ctInfo.DefaultDriver == rtp && ctInfo.Driven[testNo] != CTNetDrive.Unused)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one logic level to every output-ready pin of the net for the mode. The order of
        /// precedence is the requested value, then the net's constant value, then its pull
        /// category. A Pullup-category net is therefore driven High even when its constant or the
        /// caller asks for Low. Any value other than High, NotSet included, becomes false. Enables
        /// are not touched here; callers use SetPinEnable for that.
        /// </summary>
        internal protected void SetNetOutput(RTNetBase net, DriveValue value, CTMode mode)
        {
            DriveValue valToSet = value;
            if (net.IsConstantNet)
            {
                valToSet = net.ConstantValue;
            }
            NetCategory netCat = net.Category;
            if (netCat == NetCategory.Pullup)
            {
                valToSet = DriveValue.High;
            }
            else if (netCat == NetCategory.Pulldown)
            {
                valToSet = DriveValue.Low;
            }

            CTNetInfo connInfo = net.ConnTest[mode];

            foreach (IActivePin pin in connInfo.ActivePins)
            {
                bool highLow = false;
                if (DriveValue.High == valToSet)
                {
                    highLow = true;
                }

                // Pins that are not output-ready, or are outputting a TRST constant, keep their
                // current level.
                if (pin.IsOutputReady && !pin.IsOutputtingTrstConst)
                {
                    pin.SetOutput(highLow);
                }
            }
        }

        /// <summary>
        /// Loads default AC input values onto every net of AllJtagNets in Jtag mode, and of
        /// JtagDot6Nets in any other mode, with the level taken from testNo by
        /// SetNetDefaultInputValues.
        /// </summary>
        internal protected void SetInputValueOnAllReadableACPins(int testNo, CTMode mode)
        {
            List<RTNetBase> nets = mode == CTMode.Jtag ? AllJtagNets : JtagDot6Nets;
            foreach (RTNetBase net in nets)
            {
                SetNetDefaultInputValues(net, testNo, mode);
            }
        }

        /// <summary>
        /// Uses the default (low) input setting of the pins unless they belong to a net with
        /// a constant value
        /// </summary>
        /// <param name="net">The net to drive</param>
        protected void SetNetDefaultInputValues(RTNetBase net, int testNo, CTMode mode)
        {
            // testNo / 2 % 2 makes the level change every two tests: tests 0 and 1 give Low, 2 and
            // 3 High, 4 and 5 Low, 6 and 7 High.
            DriveValue valueToSet = testNo / 2 % 2 > 0 ? DriveValue.High : DriveValue.Low;
            SetNetDefaultInputValues(net, valueToSet, mode);
        }

        /// <summary>
        /// Uses the specified value unless the pins belong to a net with a constant value.
        /// </summary>
        /// <param name="net">The net to drive</param>
        /// <param name="valueToSet">The value to set if not a constant net</param>
        protected void SetNetDefaultInputValues(RTNetBase net, DriveValue valueToSet, CTMode mode)
        {
            // Same precedence as SetNetOutput: the constant value replaces the given one, then the
            // pull category wins, so a Pulldown-category net always gets Low.
            if (net.IsConstantNet)
            {
                valueToSet = net.ConstantValue;
            }

            NetCategory netCat = net.Category;
            if (netCat == NetCategory.Pullup)
            {
                valueToSet = DriveValue.High;
            }
            else if (netCat == NetCategory.Pulldown)
            {
                valueToSet = DriveValue.Low;
            }

            CTNetInfo connInfo = net.ConnTest[mode];

            foreach (IActivePin pin in connInfo.ActivePins)
            {
                // Only pins ready for AC input take a default; each gets true for High and false
                // for any other value.
                if (pin.IsAcInputReady)
                {
                    bool highLow = false;
                    if (DriveValue.High == valueToSet)
                    {
                        highLow = true;
                    }

                    pin.SetDefaultInputValue(highLow);
                }
            }
        }

        /// <summary>
        /// Resolves each net's level from its Driven entry for this step and hands it to
        /// SetValueCore. One Driven entry covers four test numbers (testNo / 4), and LowHigh or
        /// HighLow alternate on the parity of testNo. Example: testNo 5 reads Driven[1]; if that
        /// entry is LowHigh, 5 is odd and the net gets High, while testNo 4 would give Low. Unused
        /// entries become NotSet and are routed to default inputs by SetValueCore.
        /// </summary>
        internal protected void SetOutputFromDrivenValue(int testNo, CTMode mode)
        {
            // Dot6 uses AllActiveNetsInDot6Tests; every other mode uses AllActiveNets.
            List<RTNetBase> nets = mode == CTMode.Dot6 ? AllActiveNetsInDot6Tests : AllActiveNets;
            // Passed by ref to SetValueCore so the MaxSetNets batching counts across the whole
            // list, not per call.
            uint setNetCounter = 0;

            for (int i = 0; i < nets.Count; i++)
            {
                CTNetInfo ctInfo = nets[i].ConnTest[mode];
                DriveValue valToSetOnThisNet;
                switch (ctInfo.Driven[testNo / 4])
                {
                    case CTNetDrive.Low: valToSetOnThisNet = DriveValue.Low; break;
                    case CTNetDrive.High: valToSetOnThisNet = DriveValue.High; break;
                    case CTNetDrive.LowHigh: valToSetOnThisNet = testNo % 2 == 0 ? DriveValue.Low : DriveValue.High; break;
                    case CTNetDrive.HighLow: valToSetOnThisNet = testNo % 2 == 0 ? DriveValue.High : DriveValue.Low; break;
                    default: valToSetOnThisNet = DriveValue.NotSet; break;
                }

                SetValueCore(testNo, mode, nets, i, valToSetOnThisNet, ref setNetCounter);
            }
        }

        /// <summary>
        /// Drives one value onto all active nets of the mode, still through SetValueCore, so
        /// constant nets and fixed Low or High Driven entries override the given value and Unused
        /// nets get default inputs.
        /// </summary>
        internal protected void SetOutput(DriveValue value, int testNo, CTMode mode)
        {
            List<RTNetBase> nets = mode == CTMode.Dot6 ? AllActiveNetsInDot6Tests : AllActiveNets;
            uint setNetCounter = 0;

            for (int i = 0; i < nets.Count; i++)
            {
                SetValueCore(testNo, mode, nets, i, value, ref setNetCounter);
            }
        }

        /// <summary>
        /// Applies one net's level for one step and counts it toward MaxSetNets. A null CTNetInfo
        /// or an Unused entry at Driven[testNo / 4] sends the net to default inputs without
        /// counting it. Otherwise the level is resolved as the given value, then the constant
        /// value, then a fixed Low or High entry. After that the idle-pull path or a normal drive
        /// is taken.
        /// </summary>
        private void SetValueCore(int testNo, CTMode mode, List<RTNetBase> nets, int netNo, DriveValue valToSetOnThisNet, ref uint setNetCounter)
        {
            RTNetBase net = nets[netNo];
            CTNetInfo ctInfo = net.ConnTest[mode];

            if (ctInfo != null && ctInfo.Driven[testNo / 4] != CTNetDrive.Unused)
            {
                // A constant net takes its constant unless a fixed Low or High Driven entry just
                // below overrides it.
                if (net.IsConstantNet && net.ConstantValue != valToSetOnThisNet)
                {
                    valToSetOnThisNet = net.ConstantValue;
                }

                if (ctInfo.Driven[testNo / 4] == CTNetDrive.Low)
                {
                    valToSetOnThisNet = DriveValue.Low;
                }
                else if (ctInfo.Driven[testNo / 4] == CTNetDrive.High)
                {
                    valToSetOnThisNet = DriveValue.High;
                }

                // An idle net whose pull already gives the wanted level (pullup with High,
                // pulldown with Low) is not driven. Instead, its enabled tristate drivers are
                // turned off so that the pull sets the level, except those that ComCtrlConstCheck
                // keeps on.
                if (ctInfo.NetIdle && (net.Float == FloatValue.Pullup && valToSetOnThisNet == DriveValue.High || net.Float == FloatValue.Pulldown && valToSetOnThisNet == DriveValue.Low))
                {
                    //Disable pins which have fixed TTPin = High to allow this net to be driven low
                    foreach (IActivePin pin in ctInfo.ActivePins)
                    {
                        if (pin.IsTristateOutputPin && pin.IsEnabled && ComCtrlConstCheck(pin))
                        {
                            SetPinEnable(pin, false, mode);
                            // Remembered so a later non-idle-pull step can re-enable it; when
                            // several pins are disabled, the field holds the last of them.
                            ctInfo.TempDisabledDriver = pin;
                        }
                    }
                }
                else
                {
                    // A driver switched off by an earlier idle-pull step is re-enabled before
                    // driving; otherwise the net would stay released to its pull.
                    if (ctInfo.NetIdle && net.Float != FloatValue.None && ctInfo.TempDisabledDriver != null)
                    {
                        SetPinEnable(ctInfo.TempDisabledDriver, true, mode);
                        ctInfo.TempDisabledDriver = null;
                    }

                    // Fixed Driven entries are passed straight through. LowHigh, HighLow and other
                    // entries use the resolved value, which SetNetOutput may still replace by the
                    // constant or pull level.
                    if (ctInfo.Driven[testNo / 4] == CTNetDrive.High)
                    {
                        SetNetOutput(nets[netNo], DriveValue.High, mode);
                    }
                    else if (ctInfo.Driven[testNo / 4] == CTNetDrive.Low)
                    {
                        SetNetOutput(nets[netNo], DriveValue.Low, mode);
                    }
                    else
                    {
                        SetNetOutput(nets[netNo], valToSetOnThisNet, mode);
                    }
                }

                // The counter lives across the calls of one pass, so a scan is forced after every
                // MaxSetNets driven nets.
                setNetCounter++;
            }
            else
            {
                // Nets that are not driven in this step only get the default input level that
                // alternates with testNo.
                SetNetDefaultInputValues(nets[netNo], testNo, mode);
            }

            // Checked after every net, driven or not, so the scan fires as soon as the shared
            // counter reaches MaxSetNets. Example: with MaxSetNets 3 and nets that are driven,
            // skipped, driven and driven, the scan happens after the fourth net.
            if (setNetCounter == MaxSetNets && MaxSetNets != 0)
            {
                ScanForcedAndUpdateExternalHardware();
                setNetCounter = 0;
            }
        }

        /// <summary>
        /// Swap pulldown to high or pullup to low so they can be driven
        /// </summary>
        internal protected void SetPullNetsForDriveStop(int testNo, CTMode mode)
        {
            // Unlike SetOutput, the Dot6 branch uses JtagDot6Nets here; every other mode uses
            // AllActiveNets.
            List<RTNetBase> nets = mode != CTMode.Dot6 ? AllActiveNets : JtagDot6Nets;
            uint counter = 0;
            for (int i = 0; i < nets.Count; i++)
            {
                RTNetBase currNet = nets[i];
                CTNetInfo ctInfo = nets[i].ConnTest[mode];

                if (ctInfo != null && ctInfo.Driven[testNo / 4] != CTNetDrive.Unused)
                {
                    // Idle nets are skipped and not counted toward MaxSetNets.
                    if (ctInfo.NetIdle)
                    {
                        continue;
                    }
                    else if (ctInfo.Driven[testNo / 4] == CTNetDrive.LowHigh && currNet.Float == FloatValue.Pullup)
                    {
                        SetNetOutput(nets[i], DriveValue.Low, mode);
                    }
                    else if (ctInfo.Driven[testNo / 4] == CTNetDrive.HighLow && currNet.Float == FloatValue.Pulldown)
                    {
                        SetNetOutput(nets[i], DriveValue.High, mode);
                    }
                    counter++;
                }

                // As in SetValueCore, the counter lives across the loop, so a scan is forced
                // after every MaxSetNets driven nets.
                if (counter == MaxSetNets && MaxSetNets != 0)
                {
                    ScanForcedAndUpdateExternalHardware();
                    counter = 0;
                }
            }
        }

        /// <summary>
        /// Drives one logic-test step from AllActiveNets whatever the mode. Unlike the
        /// connection-test methods, Driven is indexed by testNo directly, not by testNo / 4. Each
        /// driven net gets the drive level on its outputs and the opposite level as its AC input
        /// default; for example, Driven High gives output High and default input Low. Nets with an
        /// Unused entry only get a Low default input and are not counted toward MaxSetNets.
        /// </summary>
        internal protected void SetLogicTestOutput(int testNo, CTMode mode)
        {
            List<RTNetBase> nets = AllActiveNets;

            CTNetInfo ctInfo;
            
            uint counter = 0;

            for (int i = 0; i < nets.Count; i++)
            {
                RTNetBase currNet = nets[i];
                ctInfo = currNet.ConnTest[mode];

                if (ctInfo.Driven[testNo] != CTNetDrive.Unused)
                {
                    if (ctInfo.Driven[testNo] == CTNetDrive.High)
                    {
                        SetNetOutput(currNet, DriveValue.High, mode);
                        SetNetDefaultInputValues(currNet, DriveValue.Low, mode);
                    }
                    else if (ctInfo.Driven[testNo] == CTNetDrive.Low)
                    {
                        SetNetOutput(currNet, DriveValue.Low, mode);
                        SetNetDefaultInputValues(currNet, DriveValue.High, mode);
                    }

                    // In LogicLink mode a High or Low LinkLogicDriven entry is applied after the
                    // Driven entry, so it wins for the same step.
                    if (mode == CTMode.LogicLink)
                    {
                        if (ctInfo.LinkLogicDriven[testNo] == CTNetDrive.High)
                        {
                            SetNetOutput(currNet, DriveValue.High, mode);
                            SetNetDefaultInputValues(currNet, DriveValue.Low, mode);
                        }
                        else if (ctInfo.LinkLogicDriven[testNo] == CTNetDrive.Low)
                        {
                            SetNetOutput(currNet, DriveValue.Low, mode);
                            SetNetDefaultInputValues(currNet, DriveValue.High, mode);
                        }
                    }

                    counter++;
                }
                else
                {
                    SetNetDefaultInputValues(currNet, DriveValue.Low, mode);
                }

                if (counter == MaxSetNets && MaxSetNets != 0)
                {
                    ScanForcedAndUpdateExternalHardware();
                    counter = 0;
                }
            }
        }

        /// <summary>
        /// Drives every buffer net of the mode (the Dot6 lists for Dot6, the general lists
        /// otherwise) to the given level, with nets in the negative set driven to the inverse.
        /// Example: value High drives a normal buffer net High and a negative one Low. Every net
        /// counts toward the forced scan after each MaxSetNets nets.
        /// </summary>
        internal protected void SetBufNets(DriveValue value, CTMode mode)
        {
            List<RTNetBase> buffNets;
            HashSet<RTNetBase> negativeBuffNets;

            if (mode != CTMode.Dot6)
            {
                buffNets = BufferNets;
                negativeBuffNets = NegativeBufferNets;
            }
            else
            {
                buffNets = BufferDot6Nets;
                negativeBuffNets = NegativeBufferDot6Nets;
            }

            uint counter = 0;

            for (int i = 0; i < buffNets.Count; i++)
            {
                if (!negativeBuffNets.Contains(buffNets[i]))
                {
                    SetNetOutput(buffNets[i], value, mode);
                }
                else
                {
                    SetNetOutput(buffNets[i], value == DriveValue.High ? DriveValue.Low : DriveValue.High, mode);
                }

                counter++;

                if (counter == MaxSetNets)
                {
                    ScanForcedAndUpdateExternalHardware();
                    counter = 0;
                }
            }
        }

        /// <summary>
        /// Shorthand for the overload with useIctData false, so any recording goes into Driven
        /// rather than IctTestData.
        /// </summary>
        internal protected bool SetBlockValuesOntoNets(RTLogicBlock block, bool useTestNo, CTMode mode, int testNo)
        {
            return SetBlockValuesOntoNets(block, useTestNo, mode, testNo, false);
        }

        /// <summary>
        /// Applies a logic block's current node states to its nets for one step, after
        /// CheckBlockValuesCanBeDriven has checked it and filled outputtingNodes. If allowed, each
        /// input node is driven through the net's default driver, or with useIctData through its
        /// first external pin. Each outputting node has its driver released or held at a constant.
        /// When useTestNo is set, the step is also recorded at testNo. If refused, only the
        /// outputting nodes' default drivers are disabled. Returns the check's result.
        /// </summary>
        internal protected bool SetBlockValuesOntoNets(RTLogicBlock block, bool useTestNo, CTMode mode, int testNo, bool useIctData)
        {
            bool allowed;
            List<RTLogicBlockNode> outputtingNodes = new List<RTLogicBlockNode>();
            allowed = CheckBlockValuesCanBeDriven(block, mode, useIctData, outputtingNodes);

            if (allowed)
            {
                foreach (RTLogicBlockNode r in block.Nodes)
                {
                    TTPinVal v = block.CurrentNodeStates[r.NodeIndex];
                    RTNet n = r.RelevantNet;
                    CTNetInfo ctInfo = n.ConnTest[mode];

                    if (!v.IsOutput())
                    {
                        // Any state other than High, wildcards included, drives Low here;
                        // SetNetOutput then raises a Pullup-category net to High, matching the
                        // High recorded below for wildcards on pullup nets.
                        DriveValue valToDrive = v == TTPinVal.High ? DriveValue.High : DriveValue.Low;
                        IActivePin usedPin = null;
                        
                        // Power and ground nets without a driver are not driven but still have
                        // their step recorded; with useIctData, a net without a default driver
                        // uses its first external pin.
                        if ((ctInfo.DefaultDriver != null) || n.IsPowerGround || (useIctData && ctInfo.ExternalPins.Count > 0))
                        {
                            if (ctInfo.DefaultDriver != null)
                            {
                                SetPinEnable(ctInfo.DefaultDriver, true, mode);
                                SetNetOutput(n, valToDrive, mode);
                                usedPin = ctInfo.DefaultDriver;
                            }
                            else if (!n.IsPowerGround)
                            {
                                SetPinEnable(ctInfo.ExternalPins[0], true, mode);
                                SetNetOutput(n, valToDrive, mode);
                                usedPin = ctInfo.ExternalPins[0];
                            }

                            if (useTestNo)
                            {
                                if (!useIctData)
                                {
                                    if (v == TTPinVal.High)
                                    {
                                        ctInfo.Driven[testNo] = CTNetDrive.High;
                                    }
                                    else if (v == TTPinVal.Low)
                                    {
                                        ctInfo.Driven[testNo] = CTNetDrive.Low;
                                    }
                                    //wildcard
                                    else
                                    {
                                        //if dependent on previous
                                        if (testNo > 0)
                                        {
                                            // A wildcard copies the previous step's fixed Low or
                                            // High and skips the rest of this node; a previous
                                            // LowHigh, HighLow or Unused entry falls through to
                                            // the pull default.
                                            if (ctInfo.Driven[testNo - 1] == CTNetDrive.Low || ctInfo.Driven[testNo - 1] == CTNetDrive.High)
                                            {
                                                ctInfo.Driven[testNo] = ctInfo.Driven[testNo - 1];
                                                continue;
                                            }
                                        }
                                        //pulling
                                        if (n.Category != NetCategory.Pullup)
                                        {
                                            // A wildcard without a fixed previous level records
                                            // Low unless the net is in the Pullup category.
                                            ctInfo.Driven[testNo] = CTNetDrive.Low;
                                        }
                                        else
                                        {
                                            ctInfo.Driven[testNo] = CTNetDrive.High;
                                        }
                                    }

                                }
                                else
                                {
                                    // ICT results go into IctTestData keyed by step number; the
                                    // first entry for a step stands, and later calls for that step
                                    // only check against it.
                                    var ictData = ctInfo.IctTestData;
                                    if (!ictData.ContainsKey(testNo))
                                    {
                                        if (v != CPinVal.WildCard)
                                        {
                                            ictData.Add(testNo, new CTStepData(testNo, v == TTPinVal.High ? CTNetDrive.High : CTNetDrive.Low));
                                        }
                                        else
                                        {
                                            // A wildcard that follows an earlier recorded step
                                            // continues the value of that step.
                                            if (testNo > 0 && ictData.ContainsKey(testNo - 1))
                                            {
                                                CTNetDrive state = ictData[testNo - 1].DrivenVal;
                                                ictData.Add(testNo, new CTStepData(testNo, state));
                                            }
                                            //pulling
                                            else
                                            {
                                                if (n.Category != NetCategory.Pullup)
                                                {
                                                    ictData.Add(testNo, new CTStepData(testNo, CTNetDrive.Low));
                                                }
                                                else
                                                {
                                                    ictData.Add(testNo, new CTStepData(testNo, CTNetDrive.High));
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        CTStepData stepData = ictData[testNo];
                                        // A fixed High or Low that differs from the stored step
                                        // throws; a wildcard never conflicts with a stored entry.
                                        if ((v == TTPinVal.High && stepData.DrivenVal != CTNetDrive.High) || v == TTPinVal.Low && stepData.DrivenVal != CTNetDrive.Low)
                                        {
                                            throw new ConnTestRuntimeException("ICT logic driven values contradict on test no {0}", testNo);
                                        }
                                    }

                                    // The pin that actually drove also gets its own IctTestData
                                    // entry holding the level sent, with wildcards stored as Low
                                    // here, unless the pin already has one for this step.
                                    if (usedPin != null)
                                    {
                                        var ictData2 = usedPin.ConnTest[mode].IctTestData;
                                        if (!ictData2.ContainsKey(testNo))
                                        {
                                            ictData2.Add(testNo, new CTStepData(testNo, valToDrive == DriveValue.High ? CTNetDrive.High : CTNetDrive.Low));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Outputting nodes come from the check above. An Output state uses High and any
                // other state Low as the fallback level written to the net.
                foreach (RTLogicBlockNode node in outputtingNodes)
                {
                    TTPinVal linkVal = block.CurrentNodeStates[node.NodeIndex];
                    RTNet n = node.RelevantNet;
                    CTNetInfo ctInfo = n.ConnTest[mode];

                    bool useConstDefault = false;
                    DriveValue valToSetIfUseConst = linkVal == TTPinVal.Output ? DriveValue.High : DriveValue.Low;

                    // OutputMatchAcInput holds the net at its constant when that constant is Low
                    // and the net is not pulled down, or High and not pulled up; the driver then
                    // stays enabled instead of being released.
                    if (linkVal == TTPinVal.OutputMatchAcInput)
                    {
                        if ((n.Float != FloatValue.Pulldown && n.ConstantValue == DriveValue.Low) || (n.Float != FloatValue.Pullup && n.ConstantValue == DriveValue.High))
                        {
                            useConstDefault = true;
                            valToSetIfUseConst = n.ConstantValue;
                        }
                    }

                    // With no constant to hold, the default driver is disabled so that the block
                    // output shows on the net. If ComCtrlLogicCheck finds that its shared control
                    // cell also serves a constant or logic-driven net, the driver is left as it
                    // is.
                    if (ctInfo.DefaultDriver != null)
                    {
                        if (!useConstDefault && ComCtrlLogicCheck(ctInfo.DefaultDriver, mode, testNo))
                        {
                            SetPinEnable(ctInfo.DefaultDriver, false, mode);
                        }
                        else if (useConstDefault)
                        {
                            SetPinEnable(ctInfo.DefaultDriver, true, mode);
                        }

                        // The level is written even when the driver has just been disabled.
                        SetNetOutput(n, valToSetIfUseConst, mode);
                    }
                    else if (useIctData && ctInfo.ExternalPins.Count > 0)
                    {
                        if (!useConstDefault)
                        {
                            SetPinEnable(ctInfo.ExternalPins[0], false, mode);
                        }
                        else if (!ctInfo.ExternalPins[0].IsLimitedConcurrencyPin)
                        {
                            SetPinEnable(ctInfo.ExternalPins[0], true, mode);
                        }
                        else
                        {
                            throw new ConnTestRuntimeException("Cannot enable limited concurrency pin at this time, try disabling logic block outputting on net {0} using block inputs", n);
                        }

                        SetNetOutput(n, valToSetIfUseConst, mode);
                    }

                    // Link records Low and Output records High, both flagged as logic outputs;
                    // OutputMatchAcInput records the constant it held, or Unused when it held
                    // none.
                    if (useTestNo)
                    {
                        if (!useIctData)
                        {
                            if (linkVal == TTPinVal.Link)
                            {
                                ctInfo.Driven[testNo] = CTNetDrive.Low;
                                ctInfo.LogicOutputting[testNo] = true;
                            }
                            else if (linkVal == TTPinVal.Output)
                            {
                                ctInfo.Driven[testNo] = CTNetDrive.High;
                                ctInfo.LogicOutputting[testNo] = true;
                            }
                            else
                            {
                                if (useConstDefault)
                                {
                                    ctInfo.Driven[testNo] = valToSetIfUseConst == DriveValue.Low ? CTNetDrive.Low : CTNetDrive.High;
                                }
                                else
                                {
                                    ctInfo.Driven[testNo] = CTNetDrive.Unused; //will be an error	
                                }
                            }

                        }
                        //ICTData driven
                        else
                        {
                            // As for inputs, the first ICT entry for a step stands, and a later
                            // call only verifies that Output still agrees with High and Link with
                            // Low.
                            if (!ctInfo.IctTestData.ContainsKey(testNo))
                            {
                                if (linkVal == TTPinVal.Link)
                                {
                                    ctInfo.IctTestData.Add(testNo, new CTStepData(testNo, CTNetDrive.Low));
                                    ctInfo.IctTestData[testNo].LogicDriven = true;
                                }
                                else if (linkVal == TTPinVal.Output)
                                {
                                    ctInfo.IctTestData.Add(testNo, new CTStepData(testNo, CTNetDrive.High));
                                    ctInfo.IctTestData[testNo].LogicDriven = true;
                                }
                                else
                                {
                                    if (useConstDefault)
                                    {
                                        ctInfo.IctTestData.Add(testNo, new CTStepData(testNo, valToSetIfUseConst == DriveValue.Low ? CTNetDrive.Low : CTNetDrive.High));
                                    }
                                    else
                                    {
                                        ctInfo.IctTestData.Add(testNo, new CTStepData(testNo, CTNetDrive.Unused));
                                    }
                                }
                            }
                            else
                            {
                                CTStepData linkData = ctInfo.IctTestData[testNo];
                                //Should never happen
                                if ((linkVal == TTPinVal.Output && linkData.DrivenVal != CTNetDrive.High) || (linkVal == TTPinVal.Link && linkData.DrivenVal != CTNetDrive.Low))
                                {
                                    throw new ConnTestRuntimeException("ICT logic output values do not agree at test {0}", testNo);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A refused block drives nothing, but the default drivers of its outputting nets
                // are still disabled wherever ComCtrlLogicCheck allows it.
                foreach (RTLogicBlockNode node in outputtingNodes)
                {
                    RTNet n = node.RelevantNet;
                    CTNetInfo ctInfo = n.ConnTest[mode];
                    if (ctInfo.DefaultDriver != null && ComCtrlLogicCheck(ctInfo.DefaultDriver, mode, testNo))
                    {
                        SetPinEnable(ctInfo.DefaultDriver, false, mode);
                    }
                }
            }

            return allowed;
        }

        /// <summary>
        /// Decides whether every input node of a block can be driven in this mode, and appends
        /// every outputting node to outputtingNodes; SetBlockValuesOntoNets passes a fresh list. It
        /// does not stop at the first failure, so the list is complete even when the result is
        /// false. An active input node counts as unsupplied when its net has no default driver, is
        /// not power or ground, and with useIctData has no external pins. Such a node is only
        /// accepted when a paired driver can supply it.
        /// </summary>
        internal bool CheckBlockValuesCanBeDriven(RTLogicBlock block, CTMode mode, bool useIctData, List<RTLogicBlockNode> outputtingNodes)
        {
            bool allowed = true;

            foreach (RTLogicBlockNode r in block.Nodes)
            {
                TTPinVal v = block.CurrentNodeStates[r.NodeIndex];
                RTNet n = r.RelevantNet;
                CTNetInfo ctInfo = n.ConnTest[mode];

                if (!v.IsOutput())
                {
                    if ((v.IsActiveInput()) && ctInfo.DefaultDriver == null && !n.IsPowerGround && (!useIctData || ctInfo.ExternalPins.Count == 0))
                    {
                        //If the net is used in a test scan chain then its acceptable for the components to be driven already and
                        //therfore the net may not have an available driver to drive the "driven" value of this logic block
                        bool pinsInTestChain = false;
                        foreach (IActivePin p in n.Pins)
                        {
                            if (p.Component.Type.IsTestComponent())
                            {
                                pinsInTestChain = true;
                                break;
                            }
                        }

                        // A pin on a test component refuses the node at once, and the pull and
                        // pairing checks are skipped.
                        if (pinsInTestChain)
                        {
                            allowed = false;
                            continue;
                        }

                        //Loop to find all On Board drivers that can be type matched
                        //All on board drivers will be of an ACInput type (unlinked drivers driving a pull net are all registered as ACInputs)
                        if (n.Float != FloatValue.None)
                        {
                            // A pull opposing the wanted level refuses the node: with no default
                            // driver, a pulldown net cannot be held High nor a pullup net Low.
                            if (n.Float == FloatValue.Pulldown && v == TTPinVal.High || n.Float == FloatValue.Pullup && v == TTPinVal.Low)
                            {
                                allowed = false;
                                continue;
                            }
                        }

                        bool found = false;

                        // Otherwise an active RTPin on the net must be grouped with a pin that is
                        // the default driver of its own net. That net must be a node of this
                        // block, whose state is a wildcard or the opposite of this node's state.
                        // Example: this node High and the driver net's node Low passes; both High
                        // fails.
                        foreach (IActivePin p in ctInfo.ActivePins)
                        {
                            var acp = p as RTPin;
                            if (acp != null)
                            {
                                RTPin driver = acp.GroupedPin;
                                if (driver != null)
                                {
                                    if (driver.Net.ConnTest[mode].DefaultDriver == driver)
                                    {
                                        var driverNode = block.GetRTNode(driver.Net);

                                        if (driverNode != null)
                                        {
                                            if (block.CurrentNodeStates[driverNode.NodeIndex] == TTPinVal.WildCard ||
                                               (block.CurrentNodeStates[driverNode.NodeIndex] == TTPinVal.Low && block.CurrentNodeStates[r.NodeIndex] == TTPinVal.High) ||
                                                block.CurrentNodeStates[driverNode.NodeIndex] == TTPinVal.High && block.CurrentNodeStates[r.NodeIndex] == TTPinVal.Low)
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (!found)
                        {
                            allowed = false;
                        }
                    }
                }
                else
                {
                    // Output nodes refuse the block only for an OutputMatchAcInput whose net has
                    // no default driver, would hold its constant, and has no external pins to hold
                    // it with.
                    outputtingNodes.Add(r);

                    if (v == TTPinVal.OutputMatchAcInput && ctInfo.DefaultDriver == null)
                    {
                        if ((n.Float != FloatValue.Pulldown && n.ConstantValue == DriveValue.Low) || (n.Float != FloatValue.Pullup && n.ConstantValue == DriveValue.High))
                        {
                            if (n.ConnTest[mode].ExternalPins.Count == 0)
                            {
                                allowed = false;
                            }
                        }
                    }
                }
            }

            return allowed;
        }

        /// <summary>
        /// Shorthand for recording into the pins' Write arrays rather than AnalysisData.
        /// </summary>
        internal protected void RecordOutputs(int testNo, CTMode mode)
        {
            RecordOutputs(testNo, false, mode);
        }

        /// <summary>
        /// Records, for each output-ready pin of the active nets plus TrstConstNets, what it wrote
        /// in this step. Without isAnalysis the result goes to Write[testNo] as High, Low or
        /// NoTest. With isAnalysis a CTStepData is stored in AnalysisData, and an entry already
        /// there for the step is kept. Disabled pins record NoTest, or Unused in analysis.
        /// </summary>
        internal protected void RecordOutputs(int testNo, bool isAnalysis, CTMode mode)
        {
            // A new list is built so appending TrstConstNets leaves the shared active lists
            // unchanged.
            var activeNets = new List<RTNetBase>(AllActiveNets.Count);
            if (mode != CTMode.Dot6)
            {
                activeNets.AddRange(AllActiveNets);
            }
            else
            {
                activeNets.AddRange(AllActiveNetsInDot6Tests);
            }

            activeNets.AddRange(TrstConstNets);

            List<RTNetBase> nets = activeNets;
            for (int i = 0; i < nets.Count; i++)
            {
                CTNetInfo ctInfo = nets[i].ConnTest[mode];

                foreach (IActivePin pin in ctInfo.ActivePins)
                {
                    if (pin.IsOutputReady)
                    {
                        CTPinInfo pinCtInfo = pin.ConnTest[mode];
                        CTStepData data = null;
                        if (!pin.IsEnabled)
                        {
                            if (isAnalysis)
                            {
                                data = new CTStepData(testNo, CTNetDrive.Unused);
                            }
                            else
                            {
                                pinCtInfo.Write[testNo] = CTValue.NoTest;
                            }
                        }
                        else if (!((pin is RTPin) && ((RTPin)pin).ScanCellC == ((RTPin)pin).ScanCellO))
                        {
                            if (isAnalysis)
                            {
                                data = new CTStepData(testNo, pin.ReadOutput() ? CTNetDrive.High : CTNetDrive.Low);
                            }
                            else
                            {
                                pinCtInfo.Write[testNo] = pin.ReadOutput() ? CTValue.High : CTValue.Low;
                            }
                        }
                        else
                        {
                            // When one scan cell serves as both control and output, the value read
                            // from the chain is compared with that cell's disable value; equal
                            // means the pin is not driving, so the step is NoTest.
                            RTPin rtPin = (RTPin)pin;
                            bool outputValue = Chain.ReadOutput(rtPin);

                            if (outputValue != rtPin.ScanCellO.DisableValue)
                            {
                                if (isAnalysis)
                                {
                                    data = new CTStepData(testNo, outputValue ? CTNetDrive.High : CTNetDrive.Low);
                                }
                                else
                                {
                                    pinCtInfo.Write[testNo] = outputValue ? CTValue.High : CTValue.Low;
                                }
                            }
                            else
                            {
                                if (isAnalysis)
                                {
                                    data = new CTStepData(testNo, CTNetDrive.Unused);
                                }
                                else
                                {
                                    pinCtInfo.Write[testNo] = CTValue.NoTest;
                                }
                            }
                        }
                        //Record data
                        if (isAnalysis && !pinCtInfo.AnalysisData.ContainsKey(testNo))
                        {
                            pinCtInfo.AnalysisData.Add(testNo, data);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shorthand for storing reads in the pins' Read arrays rather than AnalysisData.
        /// </summary>
        internal protected void ReadInputs(int testNo, CTMode mode)
        {
            ReadInputs(testNo, false, mode);
        }

        /// <summary>
        /// Reads every JTAG pin of the mode's active nets after a scan. Pins ready for AC input use
        /// the AC receiver. Input-ready pins, and self-monitoring outputs that are output-ready,
        /// use ReadPin. Both calls report a usable reading by returning false; on true the pin
        /// stays NoTest. Each reading clears the opposite stuck flag: Low clears Stuck1, High
        /// clears Stuck0, and NoTest changes neither.
        /// </summary>
        internal protected void ReadInputs(int testNo, bool isAnalysis, CTMode mode)
        {
            List<RTNetBase> nets;

            if (mode != CTMode.Dot6)
            {
                nets = AllActiveNets;
            }
            else
            {
                nets = AllActiveNetsInDot6Tests;
            }

            // In generate-only mode nothing is read, so Read, AnalysisData and the stuck flags
            // keep their values.
            if (GenerateOnly)
            {
                return;
            }

            for (int i = 0; i < nets.Count; i++)
            {
                CTNetInfo ctInfo = nets[i].ConnTest[mode];

                //Update input results
                foreach (IActivePin pin in ctInfo.JtagPins)
                {
                    CTValue val = CTValue.NoTest;
                    CTPinInfo pinCtInfo = pin.ConnTest[mode];
                    if (pin.IsAcInputReady)
                    {
                        bool read;
                        if (!pin.ReadACReceiverVal(out read))
                        {
                            if (read)
                            {
                                val = CTValue.High;
                            }
                            else
                            {
                                val = CTValue.Low;
                            }
                        }
                    }
                    else if (pin.IsInputReady || (pin.IsSelfMonitoringOutput && pin.IsOutputReady))
                    {
                        bool read;
                        if (!ReadPin(pin, out read))
                        {
                            if (read)
                            {
                                val = CTValue.High;
                            }
                            else
                            {
                                val = CTValue.Low;
                            }
                        }
                    }

                    // Analysis reads are merged into the step that RecordOutputs may already have
                    // stored for this test, or a new read-only step is added.
                    if (isAnalysis)
                    {
                        CTStepData data;
                        if (pinCtInfo.AnalysisData.TryGetValue(testNo, out data))
                        {
                            data.ReadVal = val;
                        }
                        else
                        {
                            pinCtInfo.AnalysisData.Add(testNo, new CTStepData(testNo, val));
                        }
                    }
                    else if (pinCtInfo.Read != null)
                    {
                        pinCtInfo.Read[testNo] = val;
                    }

                    //Handle stuck bits
                    if (val == CTValue.Low)
                    {
                        pinCtInfo.Stuck1 = false;
                    }
                    if (val == CTValue.High)
                    {
                        pinCtInfo.Stuck0 = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shorthand for storing reads in the pins' Read arrays rather than AnalysisData.
        /// </summary>
        internal protected void ReadFullFuncExternalPinInputs(int testNo, CTMode mode)
        {
            ReadFullFuncExternalPinInputs(testNo, false, mode);
        }

        /// <summary>
        /// Allows reading of non-JTAG pins in full functionality ext ham controlmatrices
        /// </summary>
        internal protected void ReadFullFuncExternalPinInputs(int testNo, bool isAnalysis, CTMode mode)
        {
            List<RTNetBase> nets;

            if (mode != CTMode.Dot6)
            {
                nets = AllActiveNets;
            }
            else
            {
                nets = AllActiveNetsInDot6Tests;
            }

            if (GenerateOnly)
            {
                return;
            }

            for (int i = 0; i < nets.Count; i++)
            {
                CTNetInfo ctInfo = nets[i].ConnTest[mode];

                //Update input results
                foreach (IActivePin pin in ctInfo.ActivePins)
                {
                    // Only pins that are not RTPins, are input-ready, are not limited-concurrency
                    // pins and sit on hardware in use are read here; RTPins are handled by
                    // ReadInputs.
                    if (!(pin is RTPin) && pin.IsInputReady && !pin.IsLimitedConcurrencyPin)
                    {
                        if (!HardwareTypeIsBeingUsed(pin.Component))
                        {
                            continue;
                        }

                        CTValue val = CTValue.NoTest;
                        CTPinInfo pinCtInfo = pin.ConnTest[mode];
                        bool read;
                        // As in ReadInputs, a false return marks a usable reading; on true the pin
                        // records NoTest.
                        if (!ReadPin(pin, out read))
                        {
                            if (read)
                            {
                                val = CTValue.High;
                            }
                            else
                            {
                                val = CTValue.Low;
                            }
                        }

                        if (isAnalysis)
                        {
                            CTStepData data;
                            if (pinCtInfo.AnalysisData.TryGetValue(testNo, out data))
                            {
                                data.ReadVal = val;
                            }
                            else
                            {
                                pinCtInfo.AnalysisData.Add(testNo, new CTStepData(testNo, val));
                            }
                        }
                        else
                        {
                            pinCtInfo.Read[testNo] = val;
                        }

                        //Handle stuck bits
                        if (val == CTValue.Low)
                        {
                            pinCtInfo.Stuck1 = false;
                        }
                        if (val == CTValue.High)
                        {
                            pinCtInfo.Stuck0 = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes all pending values out in a fixed order. External hardware in use whose state is
        /// FILL is preloaded first. Then the JTAG chain is scanned if it has components, and each
        /// preloaded unit now in APPLY state applies its changes. Last, ClockChain runs with
        /// m_postScanDelay when it is above 0. Hardware not in FILL at the start is neither
        /// preloaded nor applied. In generate-only mode nothing happens.
        /// </summary>
        internal protected void ScanForcedAndUpdateExternalHardware()
        {
            if (!GenerateOnly)
            {
                
                List<IExternalHardware> hardwares = new List<IExternalHardware>();

                if (UseExternalPins)
                {
                    foreach (RTComponent c in ExternalComponents)
                    {
                        if (HardwareTypeIsBeingUsed(c))
                        {
                            IExternalHardware hardware = c.Board.ExternalHardware;
                            if (hardware.State == ExternalHardwareStateMachine.HardwareState.FILL)
                            {
                                hardware.PreloadData();
                                hardwares.Add(hardware);
                            }
                        }
                    }
                }

                if (Chain.ComponentCount > 0)
                {
                    Chain.ScanForced();
                }

                foreach (IExternalHardware eHW in hardwares)
                {
                    // Only preloaded hardware that moved to APPLY after the scan applies its
                    // changes; the rest is left in its current state.
                    if (eHW.State == ExternalHardwareStateMachine.HardwareState.APPLY)
                    {
                        eHW.ApplyChanges();
                    }
                }

                if (m_postScanDelay > 0)
                {
                    Chain.Hwif.ClockChain(m_postScanDelay, true);
                }
            }
        }

        /// <summary>
        /// Does an appropriate read method for the given pin. If required changes external HW state to clear read cache - note this method WILL
        /// change the external HW state to READ.
        /// </summary>
        internal protected bool ReadPin(IActivePin pin, out bool value)
        {
            // External hardware pins are read with the read cache cleared before and after, so the
            // value comes from a fresh hardware read and no cached value is left for the next pin;
            // callers treat a false result as a usable reading.
            if (pin.Component.Board.IsExternalHardware)
            {
                IExternalHardware hardware = pin.Component.Board.ExternalHardware;
                hardware.ClearReadCache();
                pin.NotifyRead();
                hardware.Read();
                bool read = pin.Read(out value);
                hardware.ClearReadCache();
                return read;
            }
            return pin.Read(out value);
        }


        /// <summary>
        /// Only tristate output pins have their enable changed, but any enable request marks the
        /// pin WrittenTo in this mode, even for a pin that is not tristate; disabling never clears
        /// that flag.
        /// </summary>
        internal protected void SetPinEnable(IActivePin pin, bool value, CTMode mode)
        {
            if (pin.IsTristateOutputPin)
            {
                pin.SetEnable(value);
            }

            if (value)
            {
                pin.ConnTest[mode].WrittenTo = true;
            }
        }

        /// <summary>
        /// Disables the chain through Chain.SetAllDisableNoConstant, then the external pins on
        /// hardware in use, skipping boards listed as ICT machines. A pin is disabled only when its
        /// net is not floating and the pin is not a buffer pin. Its net must also be non-constant,
        /// or have a constant whose source priority is below DefaultOutput. These pins use
        /// SetEnable directly, so WrittenTo is not touched.
        /// </summary>
        internal protected void SetAllPinsDisableNoConstant()
        {
            Chain.SetAllDisableNoConstant();

            if (UseExternalPins)
            {
                foreach (RTComponent c in ExternalComponents)
                {
                    if (HardwareTypeIsBeingUsed(c))
                    {
                        IExternalHardware h = c.Board.ExternalHardware;

                        if (!ExternalIctMachines.Contains(h))
                        {
                            foreach (IActivePin p in c.Pins)
                            {
                                if (p.Net.Category != NetCategory.Floating && (!p.Net.IsConstantNet || p.Net.ConstantValueSourcePriority < ConstOrigin.DefaultOutput))
                                {
                                    if (!p.IsBufferPin)
                                    {
                                        p.SetEnable(false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the m_aborted flag into a RuntimeInterruptedException; nothing is thrown while the
        /// flag is false.
        /// </summary>
        internal protected void CheckAbort()
        {
            if (m_aborted)
            {
                throw new RuntimeInterruptedException("Connection test has been interrupted.");
            }
        }

        #endregion
    }
}
