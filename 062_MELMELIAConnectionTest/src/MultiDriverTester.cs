using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

/*
 Purpose: 
    Make multi-driver tests on groups of pins to locate multi-driver faults.

    This algorthm to do this is quite complex.  The following chapter discusses the method used and the subsequent blocks
    of code implment it.

Method:    
    After connection test drive tests the test implementation picks pins with defaults drive values and where none have them, 
    it then picks pins with alternate drive values.  In this way route to the internal matrix should be tested in many cases.

    If at the end of this process these still remain nets with pins capable of driving but which haven't been be driven in any drive tests,
    then some tests need to be done where multi-drivers is used.

    Basically these tests consist of identifing pins that have not been driven to a definate state in any connection test and checking that
    they are not driving things that they shouldn't.

    Some nets are found where the default driver doesn't already default to the correct value.  In this case we can chose a driver from the external world and set it at the default value.

    The other usual case is where we have to pick from multiple drivers (some already used) and we must drive a pin which
    is different to the 'default' driver.  The algorithm has to decide what value the external drivers should be.  Normally they would normally choose an external driver
    pair that work together (i.e. they are a differntial pair) so that power supply damage is avoided.  If the algorithm finds one it sets the pair to be a differential pair to
    reflect the ethos that the criteria for an acceptable pin to drive the net is it it drives the same as the default.  

    If the algorithm cant find a differential pair and the pin being used is not constant then it tries to find one from another net that is part of a diffpair and has no
    more pins to drive then it sets it to be the opposite for that test which ensures that it has tested both directions of the route to the controlling circuitry and so ensure 
    accurate fault isolation.
*/
namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Adds drive patterns after the main connection tests so that output pins no other test has
    /// driven get enabled, exposing nets with more than one active driver.
    /// </summary>
    class MultiDriverTester
    {
        private readonly CTMode m_mode;
        private readonly ConnTestCommon m_core;
        private readonly MainTester m_mainTester;
        private readonly LogicTester m_logicTester;

        public MultiDriverTester (CTMode mode, ConnTestCommon core, MainTester mainTests, LogicTester logicTests)
        {
            m_mode = mode;
            m_core = core;
            m_mainTester = mainTests;
            m_logicTester = logicTests;
        }

        /// <summary>
        /// This procedure looks for pins that have route to drivers that havn't been driven and tries to drive them in more tests.
        /// Multi drive is detected by only testing what the detault driver values should be.
        /// This just ensures that the start pin driven ends up at the correct value.
        /// Sometime pins have already been driven at correct value and still multi drive so this will catch that as well.
        /// </summary>
        internal void TestOtherDrivers(ref int globalTestNo)
        {
            // Stays null for any mode other than Board or Dot6, which makes the check below throw.
            List<RTNetBase> activeNets = null; // nets that will be checked possibly changed dynamically when nets in differential pairs are processed.
            int counter = 0;
            int noNetsSet = 0;
            int n;
            bool foundUntestedOutput = true;
            bool foundUntestedCheckNet = false;

            if (m_mode == CTMode.Board)
            {
                activeNets = m_core.ActiveNets;
            }
            else if (m_mode == CTMode.Dot6)
            {
                activeNets = m_core.AllActiveNetsInDot6Tests;
            }

            if (activeNets == null)
            {
                throw new ConnTestRuntimeException("Testing other drivers: Unexpected CTMode or no JTAG nets found");
            }

            // Maps a net to the other net of its differential pair; the lookup below indexes this
            // map with any net whose position is in diffDrivers.
            Dictionary<RTNetBase, RTNetBase> diffInputNets = m_mode == CTMode.Board ? m_core.DiffInputNets : m_core.DiffInputDot6Nets;

            // need to know what nets may be diff drivers
            Dictionary<int, RTNetBase> diffDrivers;
            HashSet<RTNetBase> netsUseDriverOpposite;

            // netsUseDriverOpposite is filled here and excludes those nets from the per-net loop
            // below.
            m_core.GetNetsToDiffDrive(activeNets, diffInputNets, out diffDrivers, out netsUseDriverOpposite);

            // Each pass enables at most one new pin per eligible net, so passes repeat until no
            // net yields an undriven output or an undriven pin on its pair net.
            while (foundUntestedOutput|| foundUntestedCheckNet)
            {
                uint maxDrivers = m_mode == CTMode.Board ? m_core.MaxNoDrivers : m_core.MaxNoDot6Drivers;
                foundUntestedOutput = false;
                foundUntestedCheckNet = false;
                counter++;

                // With no drivers counted there is nothing to enable, so no pattern is generated.
                if (maxDrivers == 0)
                {
                    break;
                }

                // Each pass uses two pattern slots, and storage is sized from the driver count;
                // passing maxDrivers + 1 passes means the loop is not converging, so it stops
                // instead of overrunning the results.
                if (counter >= (maxDrivers + 2))
                { // MaxNoDrivers nested for loops
                    throw new ConnTestRuntimeException("Connection test error: not enough space allocated for test results");                 
                }

                // Every non-constant pin starts the pass disabled, so only pins enabled in this
                // pass drive the pattern.
                m_core.SetAllPinsDisableNoConstant();

                // constant nets only
                ApplyConstantNetAndLogicDriverValues(globalTestNo);

                // n is also the key into diffDrivers, so diffDrivers must be keyed by position in
                // activeNets.
                for (n = 0; n < activeNets.Count; n++)
                {
                    bool isDiffDriver = false;
                    RTNetBase thisNet = activeNets[n];

                    // Skips categorised nets, high-priority constant nets and nets marked to use
                    // the opposite driver.
                    if (thisNet.ConstantValue != DriveValue.NoConstant &&
                        !thisNet.IsCategorised &&
                        ( !thisNet.IsConstantNet || thisNet.ConstantValueSourcePriority != ConstProviderPriority.HighPriority)
                        && !netsUseDriverOpposite.Contains(thisNet))
                    {
                        // find next untested output and apply value.
                        // keep track of what has just been driven.
                        if (diffDrivers.ContainsKey(n))
                        {
                            isDiffDriver = true;
                        }

                        IActivePin selectedDrivePin;
                        SetupNextUndrivenPin(globalTestNo, ref foundUntestedOutput, thisNet, out selectedDrivePin);

                        // now pick an output to drive here controlled by another representative output in a differential pair

                        if (isDiffDriver)
                        {                            
                            RTNetBase driverNet = diffInputNets[thisNet];
                            // The chosen pin has a grouped partner, so the pair net is driven
                            // through it and its own default driver is turned off.
                            if (selectedDrivePin is RTPin pin && pin.GroupedPin!=null)
                            {
                                // so the driver net must ALSO have a default driver
                                if (driverNet.ConnTest[m_mode].DefaultDriver != null &&
                                    driverNet.ConnTest[m_mode].DefaultDriver != pin.GroupedPin)
                                {// never disable a common control pin!
                                    m_core.SetPinEnable(driverNet.ConnTest[m_mode].DefaultDriver, false, m_mode);
                                }

                                if (!thisNet.IsConstantNet)
                                {
                                    // Two consecutive pattern slots, globalTestNo / 4 and the next
                                    // one, get the same expectation because each pass runs two
                                    // patterns; with globalTestNo 8 the slots are 2 and 3.
                                    driverNet.ConnTest[m_mode].Driven[globalTestNo / 4] = CTNetDrive.ExpectedOn;
                                    driverNet.ConnTest[m_mode].Driven[globalTestNo / 4 + 1] = CTNetDrive.ExpectedOn;
                                }
                            }
                            else
                            {                                
                                // input grouped but output not so need to setup driver network                              
                                if (selectedDrivePin == null || (selectedDrivePin is RTPin && (selectedDrivePin as RTPin).GroupedPin == null))
                                {
                                    if (driverNet.ConnTest[m_mode] != null)
                                    {
                                        // try and pick a default driver here as the other end is is a sort of default driver.  
                                        IActivePin checkNetDrivePin;
                                        // invert is true, so a non-constant pair net expects On
                                        // where this net expects Off.
                                        SetupNextUndrivenPin(globalTestNo, ref foundUntestedCheckNet, driverNet, out checkNetDrivePin, true);
                                    }
                                }                                
                            }
                            // can't be both diff driver and common control 
                            // so if driven one end but not the other try and drive the other end.

                            if (!foundUntestedOutput && foundUntestedCheckNet)
                            {
                                SetupPreviouslyDrivenPinToDrive(globalTestNo, thisNet);                                
                            }
                            else if (foundUntestedOutput && !foundUntestedCheckNet)
                            {
                                SetupPreviouslyDrivenPinToDrive(globalTestNo, driverNet, true);            
                            }
                        }
                        else
                        {
                            // Mark default driver for differential pair for Dot1149.6 tests (turn the pin off)
                            if (!m_core.Config.ForceComCtrlDifferentialSignals && !thisNet.IsConstantNet &&
                                selectedDrivePin!=null && thisNet.ConnTest[m_mode].DefaultDriver == null)
                            {
                                // We don't set the Driven pin value for constant nets as this is always known in advance.
                                Dictionary<RTNetBase, RTNetBase> diffNets = m_mode == CTMode.Dot6 ? m_core.DiffInputDot6Nets : m_core.DiffInputNets;
                                RTNetBase driverNet = m_core.FindPosNet(thisNet, diffNets, m_mode);
                                if (driverNet != null)
                                {
                                    CTNetDrive otherNetDriveValue = CTNetDrive.ExpectedOn;                                    
                                    // A constant partner fixes the level, so the expectation
                                    // follows that supply instead of ExpectedOn.
                                    if (driverNet.IsConstantNet)
                                    {
                                        // Setup this side of the differential pair to track the supply.
                                        otherNetDriveValue = driverNet.ConstantValue == DriveValue.High ? CTNetDrive.ExpectedHigh : CTNetDrive.ExpectedLow;
                                    }
                                   
                                    thisNet.ConnTest[m_mode].Driven[globalTestNo / 4] = otherNetDriveValue;
                                    thisNet.ConnTest[m_mode].Driven[globalTestNo / 4 + 1] = otherNetDriveValue;
                                }
                            }
                        }

                        // After MaxSetNets nets the forced values are scanned out and the counter
                        // reset; zero turns off this flush. Nothing in this method increments
                        // noNetsSet.
                        if (noNetsSet == m_core.MaxSetNets && m_core.MaxSetNets > 0)
                        {
                            m_core.ScanForcedAndUpdateExternalHardware();
                            noNetsSet = 0;
                        }
                    }
                }

                // Patterns run only if this pass enabled something; otherwise the while loop ends
                // without an extra pattern.
                if (foundUntestedOutput || foundUntestedCheckNet)
                {
                    // if this multidriver pass is run for Dot1149.6 we need to drive off all buffer nets.
                    List<RTNetBase> buffNets = m_mode == CTMode.Board ? m_core.BufferNets : m_core.BufferDot6Nets;
                    HashSet<RTNetBase> negBuffNets = m_mode == CTMode.Board ? m_core.NegativeBufferNets : m_core.NegativeBufferDot6Nets;

                    foreach (RTNetBase n1 in buffNets)
                    {
                        // constant nets already set
                        // categorised nets dodn't get driven
                        if (n1.IsConstantNet || n1.IsCategorised)
                        {
                            continue;
                        }
                        CTNetInfo info = n1.ConnTest[m_mode];

                        // if a negative-edge device is associated with this buffer - ensure that the status is inverted
                        if (negBuffNets.Contains(n1))
                        {
                            // Buffer nets tied to a negative-edge device expect the inverted
                            // level.
                            info.Driven[globalTestNo / 4] = CTNetDrive.ExpectedOn;
                            info.Driven[globalTestNo / 4 + 1] = CTNetDrive.ExpectedOn;
                        }
                        else
                        {
                            info.Driven[globalTestNo / 4] = CTNetDrive.ExpectedOff;
                            info.Driven[globalTestNo / 4 + 1] = CTNetDrive.ExpectedOff;
                        }
                    }

                    // Each run advances globalTestNo.
                    m_mainTester.RunTestPattern(ref globalTestNo, false);
                    m_mainTester.RunTestPattern(ref globalTestNo, false); // Ensures a clock pulse even if all nets are the same
                }
            }
        }

        /// <summary>
        /// Enables one pin on a net that has already been driven elsewhere. A plain scan pin,
        /// without a grouped partner or common-control cell, is preferred; if there is none, the
        /// first collected control or hardware pin is used.
        /// </summary>
        private void SetupPreviouslyDrivenPinToDrive(int globalTestNo, RTNetBase net, bool invert = false)
        {
            // Here find any Dot1149.6 or flash pin associated with the net and low on nets turn that on first

            // So the pass algorithm is first to pick out any previously driven pin that doesn't control the net that an inversion is wanted on 
            // This should give a driving signal that can control other components whilst the true net is being invested.
            IActivePin controllerPin = null;
            List<IActivePin> ctrlPins = new List<IActivePin>();

            // Nets with no connection-test info for this mode are skipped.
            if (net.ConnTest[m_mode] == null)
            {
                // non physical signal.
                return;
            }
            foreach (IActivePin pin in net.ConnTest[m_mode].ActivePins)
            {
                if (pin is RTPin rtpin)
                {
                    if (rtpin.GroupedPin != null ||
                        (rtpin.ScanCellC != null && rtpin.ScanCellC.IsCommonControl))
                    {
                        ctrlPins.Add(pin);
                    }
                    else
                    {
                        // The last matching plain pin wins.
                        controllerPin = pin;
                    }
                }
                else if (!pin.IsLimitedConcurrencyPin && m_core.HardwareTypeIsBeingUsed(pin.Component))
                {
                    // Non-scan hardware pins go to the front, so they come before grouped or
                    // common-control pins when falling back.
                    ctrlPins.Insert(0, pin);                    
                }
            }

            if (controllerPin == null && ctrlPins.Count > 0)
            {
                controllerPin = ctrlPins[0];
            }            
            if (controllerPin != null)
            {
                EnablePinForMultiDriverTests(globalTestNo, net, invert, controllerPin);
            }

        }

        /// <summary>
        /// Find the first output pin attached to the curerrnt net that has not already been driven and drive it with the same value as required on the net.
        /// This ensures that a route to any net controlling compnents has been tested from the driven pin. (Check at the end of connection test to see if it has.)
        /// </summary>
        /// <param name="globalTestNo"></param>        
        /// <param name="net"></param>
        private void SetupNextUndrivenPin(int globalTestNo, ref bool foundUntestedOutput, RTNetBase net, out IActivePin selectedDrivePin,
            bool invert = false)
        {
            selectedDrivePin = null;
            foreach (IActivePin pin in net.ConnTest[m_mode].ActivePins)
            {
                CTPinInfo info = pin.ConnTest[m_mode];

                // For common control pins it is not clear-cut which to drive
                // as both output and control must be driven, either of which may
                // be a valid match.
                if (!(pin.IsTristateOutputPin && !pin.IsLimitedConcurrencyPin && !info.WrittenTo))
                {
                    continue;
                }

                if (pin is RTPin p)
                {
                    RTCell drivePin = p.ScanCellC;
                    if (drivePin.IsCommonControl)
                    {
                        continue;
                    }

                    // A common-control pin with common input and output nets is effectively not driven
                    // by this signal, so do not try to drive it. This prevents reporting false 
                    // mutli-driver faults.
                    if (p.ScanCellC == p.ScanCellO && net.IsConstantNet)
                    {
                        if (net.ConstantValue == DriveValue.High && p.ScanCellO.DisableValue)
                        {
                                continue;
                        }
                        if (net.ConstantValue == DriveValue.Low && !p.ScanCellO.DisableValue)
                        {
                            continue;
                        }
                    }
                }
                else if (pin.Component.Board.IsExternalHardware && !m_core.ExternalIctMachines.Contains(pin.Component.Board.ExternalHardware))
                {
                    continue;
                }
                else if (!m_core.HardwareTypeIsBeingUsed(pin.Component))
                {
                    continue;
                }

                foundUntestedOutput = true;

                EnablePinForMultiDriverTests(globalTestNo, net, invert, pin);
                selectedDrivePin = pin;
                return;
            }
        }

        /// <summary>
        /// A low- or normal-priority constant net has its default driver replaced by this pin at
        /// the constant level; any other net only gets its expectation recorded, Off, or On when
        /// inverted.
        /// </summary>
        private void EnablePinForMultiDriverTests(int globalTestNo, RTNetBase net, bool invert, IActivePin pin)
        {
            CTNetInfo info = net.ConnTest[m_mode];
            // if the net is a constant net we can ensure the output pin is an
            // output at that value.  This will ensure that the test passes and that
            // slave pins on bscan chips are also driven to the correct value.
            if (net.IsConstantNet && net.ConstantValueSourcePriority < ConstProviderPriority.HighPriority)
            {
                if (info.DefaultDriver != null)
                {
                    m_core.SetPinEnable(info.DefaultDriver, false, m_mode);
                }
                
                pin.SetOutput(net.ConstantValue != 0);
                m_core.SetPinEnable(pin, true, m_mode);
            }
            else
            {
                if (!invert)
                {
                    info.Driven[globalTestNo / 4] = CTNetDrive.ExpectedOff;
                    info.Driven[globalTestNo / 4 + 1] = CTNetDrive.ExpectedOff;
                }
                else
                {
                    info.Driven[globalTestNo / 4] = CTNetDrive.ExpectedOn;
                    info.Driven[globalTestNo / 4 + 1] = CTNetDrive.ExpectedOn;
                }
            }

            // The pin ends up enabled on both branches; in the constant branch this repeats the
            // earlier enable.
            m_core.SetPinEnable(pin, true, m_mode);
        }


        /// <summary>
        /// Sets the fixed background of each pass: constant-net drivers at their levels, AC
        /// selection cells, and logic blocks in their default state, then scans those values out.
        /// </summary>
        private void ApplyConstantNetAndLogicDriverValues(int globalTestNo)
        {

            if (m_mode == CTMode.Board)
            {
                foreach (IActivePin p in m_core.ConstNetDrivers)
                {
                    // ConstantValue != 0 is taken as high, so the net behind each driver must be
                    // an RTNetBase.
                    p.SetOutput(((RTNetBase)p.Net).ConstantValue != 0);
                    m_core.SetPinEnable(p, true, m_mode);
                }
            }
            else
            {
                foreach (IActivePin p in m_core.Dot6ConstNetDrivers)
                {
                    p.SetOutput(((RTNetBase)p.Net).ConstantValue != 0);
                    m_core.SetPinEnable(p, true, m_mode);
                }
            }

            m_core.SetACSelectionCells(m_mode);

            foreach (var block in m_core.LogicBlocks)
            {
                block.PickDefaultState();
                m_logicTester.SetupValuesOnBlock(block, globalTestNo, m_mode);
            }

            m_core.ScanForcedAndUpdateExternalHardware();
        }

    }
}
