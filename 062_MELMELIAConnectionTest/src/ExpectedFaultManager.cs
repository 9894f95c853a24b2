using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Derives the faults that the connection test should expect on non-UUT parts, then merges the
    /// DC and AC results against them. All state lives in the ConnTestCommon passed in, and results
    /// are written to its LastErrors.
    /// </summary>
    public class ExpectedFaultManager
    {
        private ConnTestCommon m_core;

        //====================================================================
        public ExpectedFaultManager(ConnTestCommon connTestObject)
        {
            m_core = connTestObject;
        }

        //====================================================================
        /// <summary>
        /// Calculates the expected number and type of faults that should
        /// have been detected on non-UUTs.
        /// </summary>
        public CTErrorList CalculateRequiredFaults()
        {
            CTErrorList requiredFaults = new CTErrorList();

            // Each pin is visited once per component, so a net with several pins is evaluated
            // several times. AddIfNotDuplicate is what keeps repeated faults out of the list.
            foreach (RTComponent part in m_core.Chain.Components)
            {
                // Go through this component's pins to see if any non-UUT
                // signals can be controlled and/or observed.
                foreach (RTPin pin in part.Pins)
                {
                    bool bControlledOrObserved = false;

                    // Pins on nets that are uncontrollable in the dynamic chain produce no
                    // required faults at all.
                    if (pin.Net.UncontrollableInDynamicChain == false)
                    {
                        RTNetBase testNet;   //the net that we are looking at.
                        if (pin.Net.CoupledNet != null)
                        {
                            RTCoupledNet coupledNet = pin.Net.CoupledNet;

                            // For a coupled pair, the coupled net is the object that is tested. A
                            // fault raised below therefore names the pair, not the single member
                            // net.
                            testNet = coupledNet as RTNetBase;

                            bool bCoupledNetsHaveInputPins = false;
                            bool bCoupledNetsHaveOutputPins = false;
                            bool bCoupledNetsHaveUnControlledOutputPins = false;
                            foreach (RTNet sinleNet in coupledNet.Nets)
                            {
                                bool bHasReadyPin = false;
                                bool bHasOutputPin = false;
                                bool bHasInputPin = false;


                                // Only check signal and bus nets
                                if (sinleNet.IsConstantNet == false && 
                                    sinleNet.UncontrollableInDynamicChain == false)
                                {
                                    // This is read once per member net so that every pin of that
                                    // net is judged against the same output count.
                                    int numOutputPins = sinleNet.OutputPins.Count;

                                    foreach (IActivePin activeNetPin in sinleNet.Pins)
                                    {
                                        RTPin netPin = activeNetPin as RTPin;
                                        if (netPin == null)
                                        {
                                            continue;
                                        }

                                        // Check for controllable pins (outputs) and observable pins (inputs)
                                        // used in the scan chain.  Ignore any that are also invert pins.

                                        RTPin controllablePin = null;
                                        // Grouped outputs take precedence over ordinary outputs. A
                                        // pin counts as controllable through its grouped pin only
                                        // when that grouped pin has an observe cell.
                                        if (sinleNet.GroupedOutputPinCount > 0)
                                        {
                                            if ((netPin.GroupedPin != null) && 
                                                (netPin.GroupedPin.ScanCellO != null))
                                            {
                                                controllablePin = netPin.GroupedPin;
                                            }
                                        }
                                        else if (numOutputPins > 0)
                                        {
                                            if (netPin.ScanCellO != null)
                                            {
                                                controllablePin = netPin;
                                            }
                                        }

                                        // A controllable pin on a net pulled to constant X is not
                                        // counted. Such a net sits downstream of uncontrollable
                                        // SCCs.
                                        if ((controllablePin != null) && 
                                            (controllablePin.Net.ConstantValue != DriveValue.X))
                                        {
                                            //Don't count nets that are connected to constant
                                            //X pulls, because they are downstream of other 
                                            //uncontrollable SCCs.
                                            if (controllablePin.IsAcPin)                                             
                                            {
                                                // AC-capable controllable pins count as outputs and
                                                // the rest count as inputs. Both flags can end up
                                                // set for the same member net.
                                                bHasOutputPin = true;
                                            }
                                            else
                                            {
                                                bHasInputPin = true;
                                            }
                                        }

                                        //If we're dealing with a differential pair, check if
                                        //this net has any input pins.
                                        if (bHasOutputPin && bHasInputPin)
                                        {
                                            // Once both kinds have been seen, scanning more pins
                                            // of this net cannot change the outcome.
                                            break;
                                        }
                                    }

                                    //Check if this net has any ready pins.
                                    foreach (IActivePin activeNetPin in sinleNet.Pins)
                                    {
                                        // Ready pins are checked separately from the scan-cell
                                        // pins. Either DC or AC input readiness is enough.
                                        if (activeNetPin.IsInputReady || activeNetPin.IsAcInputReady)
                                        {
                                            bHasReadyPin = true;
                                            break;
                                        }
                                    }
                                }

                                // A member with ready pins but no scanned pins can only be
                                // observed.
                                if ((!bHasOutputPin && !bHasInputPin) && bHasReadyPin)
                                {
                                    bCoupledNetsHaveInputPins = true;
                                }

                                // A member with both scanned pins and ready pins is fully
                                // controllable and observable.
                                if ((bHasOutputPin || bHasInputPin) && bHasReadyPin)
                                {
                                    bCoupledNetsHaveOutputPins = true;
                                }

                                // A member with AC output scan pins but no ready pin can be driven
                                // but never read back.
                                if (bHasOutputPin && !bHasReadyPin)
                                {
                                    bCoupledNetsHaveUnControlledOutputPins = true;
                                }
                            }

                            // The pair qualifies if any member is both driven and read. It also
                            // qualifies if one member is read only while another is driven without
                            // being read back.
                            if (bCoupledNetsHaveOutputPins || 
                                (bCoupledNetsHaveInputPins && bCoupledNetsHaveUnControlledOutputPins))
                            {
                                bControlledOrObserved = true;
                            }
                        }
                        else
                        {
                            RTNet net = pin.Net;
                            testNet = net;

                            // A plain net qualifies only if it has a driver, whether direct or
                            // grouped. Its constant and chain-controllability flags are checked as
                            // well.
                            if (net.OutputPins.Count > 0 || net.GroupedOutputPinCount > 0)
                            {
                                if (net.IsConstantNet == false &&
                                    net.UncontrollableInDynamicChain == false)
                                {
                                    bControlledOrObserved = true;
                                }
                            }
                        }

                        // Inversion shorts are only expected from pins on the inverted side of a
                        // differential pair. This block relies on pin.GroupedPin being set for
                        // such pins.
                        if (pin.Type == NCPinType.InvertOutput)
                        {
                            if (bControlledOrObserved)
                            {
                                // errToAdd is cleared and the loop left on any veto. Because of
                                // this, a single disqualifying pin on the test net cancels the
                                // expectation for the whole net, even after an earlier pin had set
                                // it.
                                IEnumerable<IActivePin> netPins = testNet.Pins;
                                CTErrorInfo errToAdd = null;

                                foreach (IActivePin pin1 in netPins)
                                {
                                    RTPin pin2 = pin1 as RTPin;

                                    if (pin2 != null)
                                    {
                                        if (pin2.ScanCellO == null &&     //if no observe on this pin
                                            pin2.GroupedPin != null &&     //and there is a grouped pin
                                            pin2.GroupedPin.ScanCellO != null) //and the grouped pin has an observe
                                        {
                                            //If the grouped pin is part of a coupled net, need to check if
                                            //the non-inverted pin is connected to any other nets in the coupled net.
                                            if (pin2.GroupedPin.Net.CoupledNet != null)
                                            {
                                                // Inside a coupled net, the non-inverted partner
                                                // must be connected somewhere in the coupled set.
                                                // Otherwise no short can show up.
                                                if (pin2.GroupedPin.Net.CoupledNet.IsPinConnected(pin.GroupedPin))
                                                {
                                                    //Do nothing
                                                }
                                                else
                                                {
                                                    errToAdd = null;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                if (pin2.GroupedPin.Net.IsPinConnected(pin.GroupedPin) == false)
                                                {
                                                    errToAdd = null;
                                                    break;
                                                }
                                            }

                                            // This applies only when the configuration asks for
                                            // it. A side whose only non-static-board pin is this
                                            // one is left out.
                                            if (m_core.Config.IgnoreShortsOnUnconnectedPins)
                                            {
                                                //If the invert pro pin has no (other) connections,
                                                //then discard it, since it will mess up our expected
                                                //faults.
                                                if (pin2.Net.Pins.Where(p => p.Component.Board.Type != BoardType.Static).Count() == 1 ||
                                                    pin2.GroupedPin.Net.Pins.Where(p => p.Component.Board.Type != BoardType.Static).Count() == 1)
                                                {
                                                    errToAdd = null;
                                                    break;
                                                }
                                            }
                                        }

                                        if (m_core.Config.ForceComCtrlDifferentialSignals && 
                                            (pin2.ScanCellC != null) && (pin2.ScanCellC.IsCommonControl))
                                        {
                                            //If the non-inverted net is ALSO using the same common ctrl as another pin that does
                                            //not belong to the inverted net, then we cannot expect to observe this error,
                                            //because when the common ctrl is set for the other pin, the inverted net will not
                                            //be actively driven.
                                            bool bCommonChanelConflict = false;
                                            foreach (RTPin controlledPin in pin2.ScanCellC.ControlledPins)
                                            {
                                                if (controlledPin != pin2)
                                                {
                                                    // If another pin on the same common control cell
                                                    // belongs to the partner net or its pair, the
                                                    // inverted net is not actively driven when that
                                                    // control is set. In that case the short cannot be
                                                    // observed.
                                                    if (controlledPin.Net == pin.GroupedPin.Net ||
                                                        (controlledPin.Net.CoupledNet != null &&
                                                         controlledPin.Net.CoupledNet == pin.GroupedPin.CoupledNet))
                                                    {
                                                        bCommonChanelConflict = true;
                                                        break;
                                                    }
                                                }
                                            }

                                            if (bCommonChanelConflict)
                                            {
                                                errToAdd = null;
                                                break;
                                            }
                                        }

                                        if (pin2.GroupedPin != null)
                                        {
                                            // When both sides are buses, or both are signals, they
                                            // are not expected to short each other.
                                            if ((pin2.GroupedPin.Net.Category == NetCategory.Bus &&
                                                 pin2.Net.Category == NetCategory.Bus) ||
                                                (pin2.GroupedPin.Net.Category == NetCategory.Signal &&
                                                 pin2.Net.Category == NetCategory.Signal))
                                            {
                                                //If the non-inverted and inverted are of the same
                                                //main type, they will not cause a short.
                                                errToAdd = null;
                                                break;
                                            }
                                        }

                                        //If the invert pro net has been driven, then we will
                                        //not receive a short error because the non-invert
                                        //pin overrides it.
                                        if (pin2.IsInputReady)
                                        {
                                            // The short is expected only if both sides take part
                                            // in DC testing, or if both sides' coupled nets take
                                            // part in AC testing.
                                            if ((pin.Net.ConnTest[CTMode.DC] != null &&
                                                pin.GroupedPin.Net.ConnTest[CTMode.DC] != null) ||
                                                (pin.Net.CoupledNet != null &&
                                                pin.GroupedPin.Net.CoupledNet != null &&
                                                pin.Net.CoupledNet.ConnTest[CTMode.AC] != null &&
                                                pin.GroupedPin.Net.CoupledNet.ConnTest[CTMode.AC] != null))
                                            {
                                                errToAdd = new CTErrorInfo();
                                                errToAdd.ErrorType = CTErrorType.InversionShort;
                                                errToAdd.Net = testNet;
                                                // ShortNets order is the partner (non-inverted) net
                                                // first, then the inverted net.
                                                // RemoveUnsurprisingInvShorts checks both orders, so
                                                // it does not rely on this order.
                                                errToAdd.ShortNets = new List<RTNetBase>();
                                                errToAdd.ShortNets.Add(pin.GroupedPin.Net);
                                                errToAdd.ShortNets.Add(pin.Net);
                                            }
                                        }
                                    }
                                }

                                if (errToAdd != null)
                                {
                                    requiredFaults.AddIfNotDuplicate(errToAdd);
                                }
                            }
                        }


                        if (bControlledOrObserved)
                        {
                            //This is a net that we can control and/or read,
                            //but it may be connected to diff terminated
                            //buses which will have an effect on our "readings".

                            IEnumerable<RTNet> terminatedNets;
                            // Differential terminations are looked up on the pair when the net is
                            // coupled, and on the net itself otherwise.
                            if (testNet.CoupledNet == null)
                            {
                                terminatedNets = testNet.DiffTerminatedNets;
                            }
                            else
                            {
                                terminatedNets = testNet.CoupledNet.DiffTerminatedNets;
                            }
                            foreach (RTNet diffTerminatedNet in terminatedNets)
                            {
                                //Check if the diff terminated net has any input pins
                                bool hadInputPins = false;

                                // This is satisfied by input pins on either the original pin's net
                                // or the terminated net. It does not require the terminated net to
                                // have input pins itself.
                                if ((pin.Net.InputPins.Count > 0) || (diffTerminatedNet.InputPins.Count) > 0)
                                {
                                    hadInputPins = true;
                                }

                                // A termination that DC never reads or writes cannot show the
                                // short, so it gets no expected fault.
                                if (hadInputPins &&
                                    diffTerminatedNet.ConnTest[CTMode.DC] != null &&
                                    diffTerminatedNet.ConnTest[CTMode.DC].CheckIfReadFromOrWrittenTo())
                                {
                                    bool discardTerminatedSet = false;
                                    foreach (RTLogicBlock logicBlock in diffTerminatedNet.LogicBlocks)
                                    {
                                        RTLogicBlockNode node = logicBlock.GetRTNode(diffTerminatedNet);
                                        // If a logic block is actively driving this node, the
                                        // terminated net takes its value from that block instead
                                        // of from the termination. The whole set is then skipped.
                                        if (logicBlock.CurrentNodeStates[node.NodeIndex].IsActiveInput())
                                        {
                                            //The diff term Net will take value
                                            //from the logic block.
                                            discardTerminatedSet = true;
                                            break;
                                        }
                                    }
                                    //If this member of the diff term set has integrity and
                                    //is not driven by a logic block, ensure that it will
                                    //shift through the chain before we specify an
                                    //expected fault.
                                    //This is the situation where the testNet is BUS and
                                    //diffTerminatedNet is SIGNAL.
                                    if ((discardTerminatedSet == false))
                                    {
                                        //Determine whether the actually controlled net (outside the diff terminated set)
                                        //is a read-only pin set or not.  If it is, any errors induced by C0 and C1
                                        //tests will be rejected so their fault is not required.
                                        bool bUnControlledOutputsFound = false;
                                        bool bOutputsAreShiftedOut = false;
                                        bool bOutputsAreMixedControlledUncontrolled = false;
                                        foreach (IActivePin activeCoupledPin in diffTerminatedNet.CoupledPins)
                                        {
                                            // Once an uncontrolled driver has been seen, later
                                            // pins cannot change the decision.
                                            if (bUnControlledOutputsFound)
                                            {
                                                break;
                                            }

                                            //Deal with Active Pins here because effectively ACTIVE ELECTRICAL BUSSES will
                                            //not have any activepins constructed.  The only TermSets should be a collection
                                            //of signal nets, but we do not know this at construct time, so evaluate it
                                            //before using.
                                            RTPin coupledPin = activeCoupledPin as RTPin;
                                            if (coupledPin != null)
                                            {
                                                RTPin groupedPin = coupledPin.GroupedPin;
                                                //If the test net is a data vector (D[4] for example) AND the diff terminated net
                                                //is a component of the main test net, then there is no surprise as C0 and C1 tests
                                                //may not be shifted onto this diffterminated set make it appear to float.
                                                //For example, if D[4] is floating C0 will be reject as D[4].D[K] pairs will not
                                                //show the short condition.  If inverted lines are not considered, then for a pair
                                                //D[4].D[K], only one of those pins will be driven in one extreme toggle bit test.
                                                //Both will be driven in another.
                                                //This short, and the presence a GroupedPin, also tests for the possibility that the 
                                                //tested net is a constituent part of a differential pair.  For example, if P_A[0]
                                                //is floating then both P_A[0] and N_A[0] will be "watched" by diffterminated set
                                                //checks in C0.  Neither pin is driven and therefore the the diffterminated set
                                                //will "float" resulting in no C0 error, and an unexpected fault error at the close
                                                //of the early tests.
                                                if ((groupedPin != null) && 
                                                   (testNet.CoupledPins.Contains(groupedPin)))
                                                {
                                                    //If the pins are scannable bail out of this net.
                                                    if ((coupledPin.ScanCellO != null) || (groupedPin.ScanCellO != null))
                                                    {
                                                        //Pin or grouped pin is scannable so skip the diffTerminatedNet
                                                        discardTerminatedSet = true;
                                                        break;
                                                    }
                                                }

                                                RTCell controlTest = null;
                                                
                                                // The common control cell is taken from the pin
                                                // itself first, then from its grouped pin.
                                                if (coupledPin.HasCommonControl)
                                                {
                                                    controlTest = coupledPin.ScanCellC;
                                                }
                                                else if (coupledPin.GroupedPin != null && coupledPin.GroupedPin.HasCommonControl)
                                                {
                                                    controlTest = coupledPin.GroupedPin.ScanCellC;
                                                }

                                                if (controlTest == null)
                                                {
                                                    // With no common control, any output-ready pin
                                                    // counts as an uncontrolled driver.
                                                    if (coupledPin.IsOutputReady)
                                                    {
                                                        bUnControlledOutputsFound = true;
                                                    }
                                                }
                                                else
                                                {
                                                    bOutputsAreShiftedOut = true;
                                                    bool bRelatedPinFound = false;
                                                    //At this point we know that the land in debate is a measurable read-only land
                                                    //so double check the main body of driven lands.
                                                    foreach (IActivePin driveNetPin in testNet.OutputPins)
                                                    {
                                                        RTPin driverPin = driveNetPin as RTPin;
                                                        // A non-RTPin driver is a latched pin. It makes the
                                                        // outputs uncontrolled unless it is a
                                                        // limited-concurrency pin.
                                                        if (driverPin == null)
                                                        {
                                                            //If the driver is not an RTPin then it is a latched pin and we need to bail
                                                            //from the loop if it is NOT limited concurrency e.g. when enabled it will
                                                            //receive a valid .  (example LED)
                                                            if (driveNetPin.IsLimitedConcurrencyPin == false)
                                                            {
                                                                bUnControlledOutputsFound = true;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //Check that the pin is either:
                                                            // 1: An output cell pin driving the bus, or...
                                                            if ((driverPin.ScanCellC != null) && (driverPin.ScanCellC.IsCommonControl == false))
                                                            {
                                                                bUnControlledOutputsFound = true;
                                                                break;
                                                            }

                                                            //...2: Connected via a grouped pin
                                                            if ((driverPin.ScanCellC == controlTest) || ((driverPin.GroupedPin != null) && 
                                                                driverPin.GroupedPin.ScanCellC == controlTest))
                                                            {
                                                                bRelatedPinFound = true;
                                                            }

                                                        }
                                                    }

                                                    // A test-net driver that shares this control cell
                                                    // marks the outputs as mixed. This clears
                                                    // bOutputsAreShiftedOut and ends the scan of
                                                    // terminated members.
                                                    if (bRelatedPinFound == true)
                                                    {
                                                        bOutputsAreMixedControlledUncontrolled = true;
                                                        bOutputsAreShiftedOut = false;

                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // The fault is skipped only when the outputs are mixed, no
                                        // uncontrolled driver was found, and the outputs are not
                                        // marked as shifted out. Every other combination raises
                                        // it.
                                        if ((((bUnControlledOutputsFound == false) && bOutputsAreMixedControlledUncontrolled) == false) ||
                                            (bOutputsAreShiftedOut))
                                        {
                                            if (discardTerminatedSet == false)
                                            {
                                                //Need to match up the containing coupled net
                                                //with the fault, if one of the shorted nets
                                                //was a diff pair.
                                                RTNetBase shortNet = null;
                                                if (testNet is RTCoupledNet)
                                                {
                                                    // For a pair, the short is reported against
                                                    // whichever member the termination actually reaches.
                                                    // If no member matches, the pair itself is used.
                                                    foreach (RTNet term in diffTerminatedNet.DiffTerminatedNets)
                                                    {
                                                        if (term.CoupledNet == testNet)
                                                        {
                                                            shortNet = term;
                                                            break;
                                                        }
                                                    }

                                                    if (shortNet == null)
                                                    {
                                                        shortNet = testNet;
                                                    }
                                                }
                                                else
                                                {
                                                    shortNet = testNet;
                                                }

                                                CTErrorInfo err = new CTErrorInfo();
                                                err.ErrorType = CTErrorType.Short;
                                                err.ErrorFoundMode = CTMode.DC;
                                                // ModeMatters is set together with DC mode, so this
                                                // expectation is tied to the DC test.
                                                err.ModeMatters = true;
                                                err.Net = testNet;
                                                err.ShortNets = new List<RTNetBase>();
                                                err.ShortNets.Add(shortNet);
                                                err.ShortNets.Add(diffTerminatedNet);
                                                requiredFaults.AddIfNotDuplicate(err);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }     //pin is not uncontrollable
                }   //pin loop
            }   //part loop


            return requiredFaults;
        }

        //====================================================================
        /// <summary>
        /// Goes through expected faults and the current faults,
        /// and removes expected faults that were detected by DC tests.
        /// </summary>
        public void ReconcileACDCFaults(CTErrorList DCErrors, CTErrorList ACErrors,
            CTErrorList requiredFaults)
        {
            // Without the Dot6 test there is no AC reconciliation. Every unexpected DC fault goes
            // straight into the results, and AC errors are ignored.
            if (m_core.DoDot6Test == false)
            {
                foreach (CTErrorInfo errDC in DCErrors)
                {
                    if (!requiredFaults.ContainsSameError(errDC, true, true))
                    {
                        m_core.LastErrors.Add(errDC);
                    }
                }
            }
            else
            {
                // This holds DC stuck-open faults on coupled nets whose AC side is driven. They
                // are reported only if AC later finds a related stuck fault.
                CTErrorList someErrors = new CTErrorList();
                foreach (CTErrorInfo errDC in DCErrors)
                {
                    if (!requiredFaults.ContainsSameError(errDC, true, true))
                    {
                        //If it is possible the error may be picked up by AC tests (as a qualified
                        //stuck 1/0), don't immediately add the error to m_core.LastErrors - 
                        //we need to check first whether it has been found.
                        if ((errDC.ErrorType == CTErrorType.AC_Stuck0) || (errDC.ErrorType == CTErrorType.AC_Stuck1))
                        {
                            // AC stuck faults found by DC are kept only if the AC data confirms
                            // them. The helper may also turn them into a plain Stuck fault.
                            AddStuckErrorsFromAcDcData(errDC);
                        }
                        else if (errDC.ErrorType == CTErrorType.StuckOpen)
                        {
                            if (errDC.Net.CoupledNet != null)
                            {
                                bool bPinDriven = false;
                                foreach(IActivePin pin in errDC.Net.CoupledNet.CoupledPins)
                                {
                                    // A pin counts as driven if it is an AC output-ready pin, or
                                    // if its grouped pin is an AC output-ready pin.
                                    if ((pin.IsAcPin && pin.IsOutputReady) ||
                                        (pin is RTPin && ((pin as RTPin).GroupedPin != null)
                                        && ((pin as RTPin).GroupedPin.IsAcPin) && ((pin as RTPin).GroupedPin.IsOutputReady)))
                                    {
                                        bPinDriven = true;
                                        break;
                                    }
                                }

                                if (bPinDriven == false)
                                {
                                    m_core.LastErrors.Add(errDC); 
                                }
                                else
                                {
                                    someErrors.Add(errDC);                              
                                }
                            }
                            else
                            {
                                m_core.LastErrors.Add(errDC);
                            }
                        }
                        else
                        {
                            m_core.LastErrors.Add(errDC);
                        }
                    }
                }

                foreach (CTErrorInfo errAC in ACErrors)
                {
                    if (!requiredFaults.ContainsSameError(errAC, true, true))
                    {
                        // AC errors that LastErrors already contains or updates are not added a
                        // second time.
                        if (!m_core.LastErrors.ContainsUpdatesSameError(errAC, false, false))
                        {
                            bool bAddError = true;
                            //Check the AC error is not going to be overwritten by one
                            //from the DC tests
                            if (errAC.ErrorType == CTErrorType.AC_Stuck0 || errAC.ErrorType == CTErrorType.AC_Stuck1)
                            {
                                CTErrorInfo errDC;
                                // An AC stuck fault is dropped unless a deferred DC stuck-open
                                // fault relates to it. When one does, the DC fault is reported
                                // alongside the AC one.
                                if (!someErrors.TryFindRelatedError(errAC, out errDC))
                                {
                                    continue;
                                }
                                m_core.LastErrors.Add(errDC);
                            }

                            if (errAC.ErrorType == CTErrorType.Short && errAC.ShortNets != null)
                            {
                                //Deal with a special case were the detector part of the net is 
                                //not AC. We want to remove the original output from the fault, and replace
                                //it with an errAC.ShortNet so that the information is written correctly
                                //to the generated fault file.
                                bool AC_TestHappened = false;
                                // The short is kept only if at least one of its nets has an AC pin
                                // that is ready for AC input.
                                foreach (RTNetBase net in errAC.ShortNets)
                                {
                                    foreach (IActivePin pin in net.Pins)
                                    {
                                        if (pin.IsAcPin && (pin.IsAcInputReady == true))
                                        {
                                            AC_TestHappened = true;
                                            break;
                                        }
                                    }
                                }

                                if (AC_TestHappened == false)
                                {
                                    bAddError = false;
                                }                                                         
                            }

                            if (bAddError)
                            {
                                m_core.LastErrors.Add(errAC);
                            }
                        }
                    }
                }
            }

            //Add required but undetected faults
            foreach (CTErrorInfo err in requiredFaults)
            {
                // Any required fault that no test matched is reported, with ErrorUndetected set.
                if (!err.RequiredErrorFound)
                {
                    // When AC tests ran, an undetected inversion short is reported in AC mode,
                    // unless one of its nets has no AC data either directly or through its pair.
                    // Its nets are then mapped to their coupled nets.
                    if (err.IsInvShort && m_core.ActualNumTests[(int)CTMode.AC]>0)
                    {
                        err.ErrorFoundMode = CTMode.AC;
                        //Check if any of the shorted nets were DC only
                        foreach (RTNetBase net in err.ShortNets)
                        {
                            if ((net.ConnTest[CTMode.AC] == null) &&
                                ((net.CoupledNet == null) || (net.CoupledNet.ConnTest[CTMode.AC] == null)))
                            {
                                err.ErrorFoundMode = CTMode.DC;
                                break;
                            }
                        }
                        List<RTNetBase> coupledShortNets = new List<RTNetBase>();
                        foreach (RTNetBase net in err.ShortNets)
                        {
                            if (net.CoupledNet != null)
                            {
                                coupledShortNets.Add(net.CoupledNet);
                            }
                            else
                            {
                                coupledShortNets.Add(net);
                            }
                        }
                        err.ShortNets = coupledShortNets;
                        if (err.Net.CoupledNet != null)
                        {
                            err.Net = err.Net.CoupledNet;
                        }
                    }
                    err.ErrorUndetected = true;
                    m_core.LastErrors.Add(err);
                }
            }
        }

        //====================================================================
        /// <summary>
        /// Having built the list of required errors, it is possible that 
        /// an inversion short that was expected has been found to be stuck.
        /// In this situation we specify that the inversion short should not
        /// be considered as having been "surprising", and should not be
        /// added to the results as such.
        /// </summary>
        public void RemoveUnsurprisingInvShorts()
        {
            List<CTErrorInfo> unsurprisingFaults = new List<CTErrorInfo>();

            foreach (CTErrorInfo err in m_core.LastErrors)
            {
                // Only two-net AC inversion shorts that were detected are considered. Undetected
                // ones come from the required list.
                if ((err.ErrorType == CTErrorType.InversionShort) &&
                    (err.ErrorFoundMode == CTMode.AC) &&
                    (err.ErrorUndetected == false) &&
                    (err.ShortNets.Count == 2))
                {
                    RTNetBase net = err.ShortNets[0];
                    RTNetBase otherNet = err.ShortNets[1];

                    // The check is run both ways round because either net's driver may be the one
                    // that also drives its grouped partner.
                    CheckIfErrorIsUnsurprisingInvShort(unsurprisingFaults, err, net, otherNet);
                    CheckIfErrorIsUnsurprisingInvShort(unsurprisingFaults, err, otherNet, net);
                }
            }

            // Removal happens after the scan because LastErrors is being enumerated. The same
            // error may appear twice in the list, and each occurrence triggers its own Remove
            // call.
            foreach (CTErrorInfo err in unsurprisingFaults)
            {
                m_core.LastErrors.Remove(err);
            }
        }

        private static void CheckIfErrorIsUnsurprisingInvShort(List<CTErrorInfo> unsurprisingFaults,
            CTErrorInfo error, RTNetBase net, RTNetBase otherNet)
        {
            // Nets with no AC data or no default driver are never treated as unsurprising.
            CTNetInfo netInfo = net.ConnTest[CTMode.AC];
            if (netInfo != null &&
                netInfo.DefaultDriver != null)
            {
                RTPin driver = netInfo.DefaultDriver as RTPin;
               
                if (driver != null &&
                    driver.GroupedPin != null &&
                    ((driver.GroupedPin.Net == otherNet) ||
                    (otherNet is RTCoupledNet &&
                    driver.GroupedPin.Net.CoupledNet == otherNet)))
                {
                    //This short was not surprising because the net's pin
                    //was also driving its grouped pin.
                    unsurprisingFaults.Add(error);
                }
            }
        }

        //====================================================================
        private static void CheckAndAddStuck1Error(CTErrorList errors, CTErrorInfo err, RTNetBase net)
        {
            // AC data that agrees with the fault keeps its type. AC data stuck the other way
            // downgrades it to plain Stuck. With no AC stuck flag set, the fault is dropped.
            if (net.ConnTest[CTMode.AC] != null)
            {
                if (net.ConnTest[CTMode.AC].Stuck1)
                {
                    errors.Add(err);
                }
                else if (net.ConnTest[CTMode.AC].Stuck0)
                {
                    err.ErrorType = CTErrorType.Stuck;
                    errors.Add(err);
                }
            }
        }

        //====================================================================
        private static void CheckAndAddStuck0Error(CTErrorList errors, CTErrorInfo err, RTNetBase net)
        {
            if (net.ConnTest[CTMode.AC] != null)
            {
                if (net.ConnTest[CTMode.AC].Stuck0)
                {
                    errors.Add(err);
                }
                else if (net.ConnTest[CTMode.AC].Stuck1)
                {
                    err.ErrorType = CTErrorType.Stuck;
                    errors.Add(err);
                }
            }
        }

        //====================================================================
        /// <summary>
        /// Go through a DC error that may have been stuck, and get
        /// the values from the Ac data.
        /// </summary>
        /// <param name="err">The DC error to check against the AC data.</param>
        private void AddStuckErrorsFromAcDcData(CTErrorInfo err)
        {
            // The net's own AC data is used first, falling back to its coupled net's. If neither
            // has AC data, the fault is not reported.
            if (err.ErrorType == CTErrorType.AC_Stuck1)
            {
                //Check the AC chain
                if (err.Net.ConnTest[CTMode.AC] != null)
                {
                    CheckAndAddStuck1Error(m_core.LastErrors, err, err.Net);
                }
                else if (err.Net.CoupledNet != null)
                {
                    CheckAndAddStuck1Error(m_core.LastErrors, err, err.Net.CoupledNet);
                }
            }
            else if (err.ErrorType == CTErrorType.AC_Stuck0)
            {
                //Check the AC chain
                if (err.Net.ConnTest[CTMode.AC] != null)
                {
                    CheckAndAddStuck0Error(m_core.LastErrors, err, err.Net);
                }
                else if (err.Net.CoupledNet != null)
                {
                    CheckAndAddStuck0Error(m_core.LastErrors, err, err.Net.CoupledNet);
                }
            }
        }
    }
}
