using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Utils;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Extended to contain pin specific information for extended pin reporting. Created for SAT-3798
    /// </summary>
    public class CTErrorInfo
    {
        public CTErrorType ErrorType;
        public RTNetBase Net;
        public List<RTNetBase> ShortNets;
        public IActivePin OpenPin;
        public List<IActivePin> OpenPinsInPwrGndNetOpen;
        public bool PinNotSure; // Pin level and LO/HI networks require extra care, therefore logic cannot always rely on one specific hit, sometimes several hit results need to be gathered
        public CTMode ErrorFoundMode;
        public bool IctTestError;
        public bool ModeMatters;
        public bool RequiredErrorFound;
        public bool ErrorUndetected;
        public bool LogicInvolvedInOpenError; // This flag is raised when an open fault occurs that involves tristate decoders or activity 
        // Some tests rely on very specific conditions. Examples of this include:
        // - Only detectable in interconnect mode, but detectable in interconnect mode. Forced Hi-z in interconnect mode
        //   and no logic changes (gates or ports being in same state, for example using a falling edge on SC device)
        // - Shorts on tri-state ports, (high-z impedance not detected in core mode)
        public bool RelatedPossibleOpenPresent; // SAT-4150
        public RTNetBase RelatedPossibleOpenNet; // SAT-4150

        /// <summary>
        /// Checks if the errors could be considered the same, and by default updates error report with the new found error data accordingly
        /// </summary>
        public bool IsSameError(CTErrorInfo compError, bool strict, bool performUpdate)
        {
            // Only errors of the same type are matched here; a PossibleOpen against any other type
            // is handled by the else-if branch below.
            if (this.ErrorType == compError.ErrorType)
            {
                switch (this.ErrorType)
                {
                    // Two opens match on the same pin, or when the other error names no pin but
                    // sits on the same non-null net. A pin-less open on this side matches any open
                    // on the same net.
                    case CTErrorType.Open:
                        if (this.OpenPin != null)
                        {
                            if (this.OpenPin == compError.OpenPin)
                                return true;
                            else if (compError.OpenPin == null && this.Net == compError.Net && this.Net != null)
                                return true;
                        }
                        else if (this.Net == compError.Net && this.Net != null)
                            return true;
                        break;
                    case CTErrorType.Short:
                    case CTErrorType.InvShort:
                        return this.IsSameShortOrInvShort(compError);
                    case CTErrorType.Undetectable:
                    case CTErrorType.UndetectableShort:
                    case CTErrorType.UndetectableInvShort:
                        // The Net == compError.Net test guards the null case only for the first
                        // clause; the coupled-net clause dereferences both nets.
                        if (this.Net == compError.Net && this.Net != null)
                            return true;
                            // Exception, if the prime net is a coupled net, Hi/Low networks are pulling this up/down any of the nets shorted to them will could be indeterminate
                        else if (compError.ErrorFoundMode == CTMode.Corecell && this.Net.CoupledNet != null && this.Net.CoupledNet == compError.Net.CoupledNet)
                            return true;
                        break;
                    case CTErrorType.Hysteresis:
                        // Linked nets count as the same hysteresis fault. With performUpdate set,
                        // a pin from the other error replaces this one, but a null pin never
                        // clears one already held.
                        if(this.Net != null && AreLinked(this.Net, compError.Net))
                        {
                            if (performUpdate)
                            {
                                if(compError.OpenPin!=null)
                                    this.OpenPin = compError.OpenPin;
                            }
                            return true;
                        }
                        break;
                    case CTErrorType.NotSure:
                        if(this.Net != null && this.Net == compError.Net)
                        {
                            return true;
                        }
                        break;
                }
            }
            // Only compare possible opens if we're checking whether we have the required error. It's never the required error if it's a possible open
            else if ((this.ErrorType == CTErrorType.PossibleOpen) ^
                    (compError.ErrorType == CTErrorType.PossibleOpen) &&
                    !strict)
            {
                CTErrorInfo poss;
                CTErrorInfo other;

                // poss is assigned the error that is not the PossibleOpen, so poss holds the
                // concrete fault and other holds the PossibleOpen.
                if (this.ErrorType == CTErrorType.PossibleOpen)
                {
                    poss = compError;
                    other = this;
                }
                else
                {
                    poss = this;
                    other = compError;
                }

                // When the concrete fault is an Open, it is matched against the PossibleOpen
                // through linked nets.
                if (poss.IsOpen)
                {
                    // one of the opens provides a priming value. If the nets are linked they're the same: in contention.
                    // If there's a third in the chain too, a Possible Open could be in the middle of the two opens
                    if (AreLinked(poss.Net, other.Net))
                    {
                        // This error is only rewritten when it is the PossibleOpen, so a concrete
                        // fault already in the list is never downgraded by a later PossibleOpen.
                        if (other == this && performUpdate)
                        {
                            this.ErrorType = poss.ErrorType;
                            this.ErrorFoundMode = poss.ErrorFoundMode;
                            this.Net = poss.Net;
                            this.ShortNets = poss.ShortNets;
                            this.OpenPin = poss.OpenPin;
                        }

                        return true;
                    }
                }
                else
                {
                    // Here poss and other are simply this and compError in some order, and
                    // AreLinked is symmetric, so comparing this.Net to compError.Net is
                    // equivalent.
                    if (AreLinked(this.Net, compError.Net))
                    {
                        // Unlike the Open branch, OpenPin is left as it was, since a non-open
                        // fault carries no open pin to copy.
                        if (other == this && performUpdate)
                        {
                            this.ErrorType = poss.ErrorType;
                            this.ErrorFoundMode = poss.ErrorFoundMode;
                            this.Net = poss.Net;
                            this.ShortNets = poss.ShortNets;
                        }

                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsDirectShort
        {
            get
            {
                if (this.ErrorType == CTErrorType.Short)
                    return true;

                return false;
            }
        }
        public bool IsInvShort
        {
            get
            {
                if (this.ErrorType == CTErrorType.InvShort)
                    return true;

                return false;
            }
        }
        public bool IsOpen
        {
            get
            {
                if (this.ErrorType == CTErrorType.Open)
                    return true;

                return false;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.ErrorType.ToString());
            if (this.Net != null)
                sb.AppendFormat(", net={0}", this.Net.DisplayName);
            sb.AppendFormat(" ({0})", this.ErrorFoundMode);
            return sb.ToString();
        }

        /// <summary>
        /// ICT errors take their values from per-step ICT data, while other errors index the
        /// Read/Write arrays by test number.
        /// </summary>
        public void ReportNetRWValues(CTErrorReport report, int numTests)
        {
            if (!this.IctTestError)
                this.ReportNormalNetRWValues(report, numTests);
            else
                this.ReportIctNetRWValues(report);
        }

        /// <summary>
        /// Added to generate pin reporting data. Created for SAT-3798
        /// </summary>
        public void ReportPinRWValues(CTErrorReport report, int numTests, bool reduceTestFixtureData)
        {
            // Every read- or write-capable pin gets an empty list up front. The helpers below only
            // append to pins that already have a list, or they remove entries.
            RTNetBase net = this.Net;

            if (report.PinRWValues == null)
                report.PinRWValues = new Dictionary<IActivePin, List<RWVal>> ();
            //To preventthe all pins being added into the this.PinRWValues for huge nets
            if (this.OpenPinsInPwrGndNetOpen != null && this.OpenPinsInPwrGndNetOpen.Count > 0)
            {
                // The listed open pins come first, so they are registered before the net's own
                // pins. On a large power/ground net, the cap below then stops adding net pins.
                foreach (var pin in this.OpenPinsInPwrGndNetOpen.Concat(net.Pins))
                {
                    if (pin.IsInputReady || pin.IsOutputReady)
                    {
                        if (!report.PinRWValues.ContainsKey(pin))
                            report.PinRWValues.Add(pin, new List<RWVal>());
                    }

                    //We add a threshold value , just to prevent adding all pins flat if num of pins are high. SAT-4056
                    if(report.PinRWValues.Count > 50 && report.PinRWValues.Count > this.OpenPinsInPwrGndNetOpen.Count)
                    {
                        break;
                    }
                }
            }
            else
            {
                foreach (var pin in net.Pins)
                {
                    if (pin.IsInputReady || pin.IsOutputReady)
                    {
                        if (!report.PinRWValues.ContainsKey(pin))
                            report.PinRWValues.Add(pin, new List<RWVal>());
                    }
                }
            }

            // By the time the helpers run, the pin lists must already exist, because the
            // normal-net helper and the ICT helper both add to existing entries.
            if (!this.IctTestError)
                this.ReportPinRWValuesForNormalNet(report, numTests, reduceTestFixtureData);
            else
                this.ReportPinRWValuesForIctNet(report);
        }

        private static bool AreLinked(RTNetBase net1, RTNetBase net2)
        {
            // Nets are linked when they are equal, when one is the other's coupled net, or when
            // both share the same non-null coupled net. Two nets that both lack a coupled net are
            // linked only if they are the same net.
            return net1 == net2 ||
                net1.CoupledNet == net2 ||
                net1 == net2.CoupledNet ||
                (net1.CoupledNet == net2.CoupledNet && net1.CoupledNet != null);
        }

        private bool IsSameShortOrInvShort(CTErrorInfo compError)
        {
            bool thisIsShortToComp = false;
            bool compIsShortToThis = false;

            // A direct short found in a different mode is a different error when ModeMatters is
            // set. Inverted shorts ignore the mode.
            if (this.IsDirectShort && this.ModeMatters && this.ErrorFoundMode != compError.ErrorFoundMode)
                return false;

            if (compError.ShortNets != null)
            {
                foreach (RTNetBase net in compError.ShortNets)
                {
                    // SAT-3026 sometimes we find coupled vs not coupled, as such we're going to check if the nets we've found are linked
                    if (AreLinked(net, this.Net))
                        thisIsShortToComp = true;
                }    
            }

            if (this.ShortNets != null)
            {
                foreach (RTNetBase net in this.ShortNets)
                {
                    // SAT-3026 sometimes we find coupled vs not coupled, as such we're going to check if the nets we've found are linked
                    if (AreLinked(net, compError.Net))
                        compIsShortToThis = true;
                }
            }

            // The errors must first touch: the same prime net, or either one's short list linking
            // to the other's net. After that, every net this error is shorted to must be linked to
            // some net in the other error's short list, or the other's short list must link to
            // this error's prime net.
            if (this.Net == compError.Net || compIsShortToThis || thisIsShortToComp)
            {
                // An error with no short list never matches once the nets touch, even if the other
                // error has none either.
                if (this.ShortNets == null)
                    return false;
                foreach (RTNetBase net1 in this.ShortNets)
                {
                    Boolean found = false;
                    if (compError.ShortNets != null)
                    {
                        foreach (RTNetBase net2 in compError.ShortNets)
                        {
                            if (AreLinked(net2, net1))
                                found = true;
                                // SAT-2768
                            else if (AreLinked(net2, this.Net))
                                found = true;
                        }
                        if (!found)
                            return false;
                    }
                    else
                        return false;
                }
                return true;
            }
            else if (this.ErrorType == CTErrorType.NotSure &&
                this.ErrorType == compError.ErrorType &&
                this.Net != null && 
                AreLinked(this.Net, compError.Net))
                    return true;

            return false;
        }

        private void ReportNormalNetRWValues(CTErrorReport report, int numTests)
        {
            List<RTNetBase> shortNets = this.ShortNets;
            CTErrorType netType = this.ErrorType;
            CTErrorType errorTest = CTErrorType.None;
            int n = numTests;

            report.NumTests = n;

            // The per-test error type is looked up at test / 4, because ErrorTests holds one entry
            // per group of four tests. For example, tests 8 to 11 all read ErrorTests[2].
            for (int test = 0; test < n; ++test)
            {
                // The value is reset for each test, but inside the net loop the last short net
                // with a non-None entry wins.
                errorTest = CTErrorType.None;

                foreach (RTNetBase netBase in shortNets)
                {
                    if (report.NetRWValues == null)
                        report.NetRWValues = new Dictionary<RTNetBase, List<RWVal>>();

                    if (!report.NetRWValues.ContainsKey(netBase))
                        report.NetRWValues.Add(netBase, new List<RWVal>());

                    List<RWVal> values = report.NetRWValues[netBase];

                    // we only want ONE value per net, but sometimes pins don't respond, *OR* nets are bridged by resistors and one pin
                    // sees high and ones sees low. That plays havoc with the report so we ensure one value read
                    char readData = '-';
                    char writeData = '-';
                    if (netBase.ConnTest[this.ErrorFoundMode] != null && netBase.ConnTest[this.ErrorFoundMode].ErrorTests[test / 4] != CTErrorType.None)
                        errorTest = netBase.ConnTest[this.ErrorFoundMode].ErrorTests[test / 4];
                    
                    foreach (IActivePin pin in netBase.Pins)
                    {
                        CTPinInfo pinInfo = pin.ConnTest[this.ErrorFoundMode];
                        if ((pinInfo != null) && (pin.IsInputReady || pin.IsOutputReady))
                        {
                            // Only the first responding pin sets the read value, and only the
                            // first output pin sets the write value, so each net gets exactly one
                            // RWVal per test. A self-monitoring output counts as a reader only
                            // when it is output-ready.
                            if ((pin.IsInputReady || (pin.IsSelfMonitoringOutput && pin.IsOutputReady)) && readData == '-')
                                readData = (char)pinInfo.Read[test];
                            if (pin.IsOutputReady && writeData == '-')
                                writeData = (char)pinInfo.Write[test];
                        }
                    }

                    RWVal rwval = new RWVal(test, readData, writeData);
                    values.Add(rwval);
                }

                switch (netType)
                {
                    case CTErrorType.Short:
                    case CTErrorType.InvShort:

                        // Shorts are reported on any test flagged as a short, inverted short,
                        // possible open, or received-stuck error, because these are grouped as
                        // bitflags.
                        CTErrorType req = CTErrorType.Short | CTErrorType.InvShort | CTErrorType.PossibleOpen | CTErrorType.ReceivedStuckError;

                        if ((errorTest & req) != CTErrorType.None)
                            report.ErrorTests.Add(test);

                        break;

                    case CTErrorType.PossibleOpen:
                        if ((errorTest & CTErrorType.PossibleOpen) != CTErrorType.None)
                            report.ErrorTests.Add(test);
                        break;

                    case CTErrorType.DrivenStuckOpen:
                        if ((errorTest & CTErrorType.DrivenStuckOpen) != CTErrorType.None)
                            report.ErrorTests.Add(test);
                        break;


                    default:
                        break;
                }
            }
        }
        private void ReportIctNetRWValues(CTErrorReport report)
        {
            // SortedSet removes duplicates and orders the step numbers, so each step is reported
            // once per net, in ascending order, whichever pin carried it.
            SortedSet<int> ictStepNums = new SortedSet<int>();
            foreach(RTNetBase netBase in this.ShortNets)
            {
                foreach(IActivePin pin in netBase.Pins)
                {
                    if(pin.ConnTest[this.ErrorFoundMode] != null)
                    {
                        Dictionary<int, CTStepData> ictData = pin.ConnTest[this.ErrorFoundMode].IctTestData;
                        if(ictData.Keys.Count > 0)
                        {
                            foreach (int testNum in ictData.Keys)
                            {
                                ictStepNums.Add(testNum);
                            }
                        }
                    }
                }
            }

            // NumTests counts distinct steps, not the largest step number.
            report.NumTests = ictStepNums.Count;

            foreach (int stepNum in ictStepNums)
            {
                foreach(RTNetBase netBase in this.ShortNets)
                {
                    if (report.NetRWValues == null)
                        report.NetRWValues = new Dictionary<RTNetBase, List<RWVal>>();

                    if (!report.NetRWValues.ContainsKey(netBase))
                        report.NetRWValues.Add(netBase, new List<RWVal>());

                    List<RWVal> values = report.NetRWValues[netBase];

                    // we only want ONE value per net, but sometimes pins don't respond, *OR* nets are bridged by resistors and one pin
                    // sees high and ones sees low. That plays havoc with the report so we ensure one value read
                    char readData = '-';
                    char writeData = '-';

                    foreach (IActivePin pin in netBase.Pins)
                    {
                        CTPinInfo pinInfo = pin.ConnTest[this.ErrorFoundMode];
                        if ((pinInfo != null) && (pin.IsInputReady || pin.IsOutputReady))
                        {
                            // Unlike the normal path, a later pin that has data for this step
                            // overwrites an earlier one, so the last pin holding data decides the
                            // value.
                            if(pinInfo.IctTestData.ContainsKey(stepNum))
                            {
                                readData = (char)pinInfo.IctTestData[stepNum].ReadVal;
                                CTNetDrive drive = pinInfo.IctTestData[stepNum].DrivenVal;

                                // A drive that is neither Hi nor Lo is written as DontCare.
                                CTValue val = CTValue.DontCare;
                                if (drive == CTNetDrive.HiDrive)
                                    val = CTValue.Hi;
                                else if (drive == CTNetDrive.LoDrive)
                                    val = CTValue.Lo;

                                writeData = (char)val;
                            }
                        }
                    }
                    RWVal rwval = new RWVal(stepNum, readData, writeData);
                    values.Add(rwval);
                }
            }
        }

        private void ReportPinRWValuesForNormalNet(CTErrorReport report, int numTests, bool reduceTestFixtureData)
        {
            //Get all the pins whose RWVals need to be put into the report
            //Loop over each test
            //Get all error values for the pins that are in CTErrorTypes relevant to the error
            //Store a dictionary on the CTErrorInfo that contains a list of RWVals for each pin
            RTNetBase net = this.Net;
            CTErrorType netType = this.ErrorType;
            report.NumTests = numTests;
            CTErrorType errorTest; //Dependent on the error type, guessed from prior tests rather than explicitly provided

            //Dictionary used to perform lookup from a board to its connector pin, used by test fixture reporting suppression
            Dictionary<RTBoard, IActivePin> testfixtureBoards = new Dictionary<RTBoard, IActivePin>();

            //Create a list on the RWVals for each pin that may contain a potential open or short
            //so that we can then write data to it
            foreach (var pin in net.Pins)
            {
                //Create a list of test fixture boards so we can hide the readings on these boards,
                //and instead add them to the testfixture connector (if setting is enabled)
                if (reduceTestFixtureData && pin.Component.Board.Type == BoardType.TestFixture && pin.IsInterBoardConnectorPin)
                {
                    if (!testfixtureBoards.ContainsKey(pin.Component.Board))
                        testfixtureBoards.Add(pin.Component.Board, pin);
                }
                else
                {
                    //If this is an MCD, add the readback values for the MCD _core_ pins that are connected to the user facing core pins
                    //If we added the readback data for the user facing pins, we'd see 5bits of readback data (with one always 1 or x) rather than the 4 bits actually driving the core
                    if ((pin.Component.Type & ComponentType.McdPos) != ComponentType.None)
                    {
                        RTPin rtPin = (RTPin)pin;
                        RTPin mcdPin = rtPin.GetMcdCorePin();
                        if(mcdPin != null && (mcdPin.IsInputReady || mcdPin.IsOutputReady))
                        {
                            List<IActivePin> pinList = new List<IActivePin>();
                            pinList.Add(mcdPin);

                            //Read vals for the core pins
                            for (int test = 0; test < numTests; ++test)
                            {
                                CompressDataOntoConnectorPin(report, test, pinList, rtPin);
                            }

                            report.PinRWValues.Remove(mcdPin);
                        }
                    }
                }
            }

            //Add the pin values
            for (int test = 0; test < numTests; ++test)
            {
                errorTest = CTErrorType.None;

                // the ErrorTests array works in increments of 4, being resultType, headPins, headInv & tailPins
                // for hysteresis nets SAT-2057, it's easier to just look at last test to modify what we're doing. There're probably nicer ways we could do with this, but we don't care that much
                CTMode mode = this.ErrorFoundMode;
                int errTestNum = test;
                // Only the core-cell modes pack four tests per ErrorTests entry. Other modes index
                // ErrorTests directly by test.
                if(mode == CTMode.Corecell || mode == CTMode.CorecellHysteresis)
                {
                    errTestNum = test / 4;
                }
                if (net.ConnTest[mode].ErrorTests[errTestNum] != CTErrorType.None)
                    errorTest = net.ConnTest[mode].ErrorTests[errTestNum];

                //Special processing to pack testfixture additional connector pin data into the test fixture connector pin
                List<IActivePin> testfixturePins = new List<IActivePin>();

                //Loop over all the net pins and extract the values for this test
                foreach (var pin in net.Pins)
                {
                    if ((pin.IsInputReady || pin.IsOutputReady))
                    {
                        //Output RW data from any testfixture additional pins that have been gathered in the intermediate step
                        if (testfixturePins.Count != 0 && pin.Component.Board != testfixturePins[0].Component.Board)
                        {
                            // The board key always exists here, because only pins on boards in
                            // testfixtureBoards are buffered.
                            CompressDataOntoConnectorPin(report, test, testfixturePins, testfixtureBoards[testfixturePins[0].Component.Board]);
                            testfixturePins.Clear();
                        }

                        // When reduceTestFixtureData is false, testfixtureBoards stays empty and
                        // every pin takes the normal path.
                        if (testfixtureBoards.ContainsKey(pin.Component.Board) && pin.Component.Board.Type != BoardType.InterBC)
                        {
                            //Not yet time to output the data, gather the current values and store them for the next iteration
                            testfixturePins.Add(pin);
                            //Remove the data already added - if this is the last test to output the data, we'll be left with an (incorrect) empty list
                            if (report.PinRWValues.ContainsKey(pin))
                                report.PinRWValues.Remove(pin);
                        }
                        else
                        {
                            char rw_read;
                            char rw_write;

                            CTPinInfo info = pin.ConnTest[this.ErrorFoundMode];
                            if (info != null && info.Read != null)
                                rw_read = (char)info.Read[test];
                            else
                                rw_read = '-';

                            if (info != null && info.Write != null)
                                rw_write = (char)info.Write[test];
                            else
                                rw_write = '-';

                            RWVal rw = new RWVal(test, rw_read, rw_write);

                            //We add a new RWVal so the RW value to this pin
                            if (report.PinRWValues.ContainsKey(pin))
                            {
                                //Add this value to the report
                                report.PinRWValues[pin].Add(rw);
                            }
                        }
                    }
                }

                //We would have extracted the additional testfixture values
                //Output them to the testfixture on the boundary scan connector
                if (testfixturePins.Count != 0)
                {
                    CompressDataOntoConnectorPin(report, test, testfixturePins, testfixtureBoards[testfixturePins[0].Component.Board]);
                }

                //We have all the test values in errorReport.PinRWValues, match it up with the test IDs
                if (netType == CTErrorType.Open && (errorTest & (CTErrorType.Open | CTErrorType.PossibleOpen)) != CTErrorType.None)
                {
                    report.ErrorTests.Add(test);
                }
                else if (netType == CTErrorType.NotSure && (errorTest & CTErrorType.NotSure) != CTErrorType.None)
                {
                    report.ErrorTests.Add(test);
                }
            }
        }
        private void ReportPinRWValuesForIctNet(CTErrorReport report)
        {
            //Get all the pins whose RWVals need to be put into the report
            //Loop over each test
            //Store a dictionary on the CTErrorInfo that contains a list of RWVals for each pin
            RTNetBase net = this.Net;

            //Find the ICT pins with data
            //We know which pins are driving
            IActivePin ictPin = null;
            IActivePin ictPin2 = null;
            int ledCount = 0;

            foreach(IActivePin p in net.Pins)
            { 
                //Prefer LED bar pins, as we need to iterate over each LED
                if(p.IsLimitedConcurrencyPin && p.ConnTest[this.ErrorFoundMode].IctTestData.Count > 0)
                {
                    ictPin = p;
                    break;
                }
                else if(p.ConnTest[this.ErrorFoundMode]?.IctTestData.Count > 0 && ictPin2 == null)
                {
                    ledCount = p.ConnTest[this.ErrorFoundMode].IctTestData.Count;
                    ictPin2 = p; //Store an ICT pin if we can't find the LED bar pin
                }
            }
            if(ictPin != null)
            {
                report.NumTests = ictPin.ConnTest[this.ErrorFoundMode].IctTestData.Count;
            }
            else if(ictPin2 != null)
            {
                ictPin = ictPin2;
                report.NumTests = ledCount;
            }
            else
            {
                // With no ICT data on any pin of the net, nothing can be reported, so this throws
                // rather than returning an empty report.
                throw new InvalidOperationException(String.Format("Cannot output ICT data - no ICT test data found on net {0}", net.DisplayName));
            }

            //Copy the test ids across to the report
            foreach (int ictLedNumber in ictPin.ConnTest[this.ErrorFoundMode].IctTestData.Keys)
            {
                report.IctErrorTests.Add(ictLedNumber);

                foreach (var pin in net.Pins)
                {
                    if ((pin.IsInputReady || pin.IsOutputReady))
                    { 
                        char rw_read = '-';
                        char rw_write = '-';

                        CTPinInfo info = pin.ConnTest[this.ErrorFoundMode];
                        if (info.IctTestData.ContainsKey(ictLedNumber))
                        {
                            rw_read = (char)info.IctTestData[ictLedNumber].ReadVal;
                            CTNetDrive drive = info.IctTestData[ictLedNumber].DrivenVal;

                            CTValue val = CTValue.DontCare;
                            if (drive == CTNetDrive.HiDrive)
                                val = CTValue.Hi;
                            else if (drive == CTNetDrive.LoDrive)
                                val = CTValue.Lo;

                            rw_write = (char)val;
                        }

                        //We add a new RWVal so the RW value to this pin.
                        //Use the ID as the LED index number
                        if (report.PinRWValues.ContainsKey(pin))
                            report.PinRWValues[pin].Add(new RWVal(ictLedNumber, rw_read, rw_write));
                    }
                }
            }
        }

        /// <summary>
        /// Combine the specified row of test read write data onto one value. For extended pin reporting.
        /// </summary>
        private RWVal CombineTestBoardPinRWValues(int testNum, IEnumerable<IActivePin> pins)
        {
            //Find the net drive and net content columns for this test across the desired output pins. Combine into a single RW value with only one read and write. '#' is used as a TBD character
            char rw_read = '-';
            char rw_write = '-';


            foreach (var pin in pins)
            {
                CTPinInfo info = pin.ConnTest[this.ErrorFoundMode];

                if (info != null)
                {
                    if (info.Read != null)
                    {
                        char c = (char)info.Read[testNum];

                        //Store the new character if one has not yet been recorded, or this has to be a TBD character
                        if (c != '-')
                        {
                            if (rw_read != '-' && rw_read != c)
                            {
                                rw_read = '#';
                            }
                            else
                            {
                                rw_read = c;
                            }
                        }
                    }

                    if (info.Write != null)
                    {
                        char c = (char)info.Write[testNum];

                        //Store the new character if one has not yet been recorded, or the character matches exactly
                        //Don't modify the output data if this is an empty character
                        if (c != '-')
                        {
                            // Write values combine by the same rule as reads: matching values pass
                            // through, and conflicting values give '#'.
                            if (rw_write != '-' && rw_write != c)
                            {
                                rw_write = '#';
                            }
                            else
                            {
                                rw_write = c;
                            }
                        }
                    }
                }
            }

            return new RWVal(testNum, rw_read, rw_write);
        }

        /// <summary>
        /// Output the data from the provided pins onto the connector pin. i.e. combine Read/Write data from allPins;  used to report RW from several testfixture boards onto the testfixture connector pin only. For extended pin reporting.
        /// </summary>
        private void CompressDataOntoConnectorPin(CTErrorReport report, int testNum, IEnumerable<IActivePin> pinsToCombine, IActivePin connectorPin)
        {
            //Combine the data from these pins
            RWVal rw = CombineTestBoardPinRWValues(testNum, pinsToCombine);

            //Make sure the destination pin has an empty list, this is all we care about!
            if (!report.PinRWValues.ContainsKey(connectorPin))
            {
                report.PinRWValues.Add(connectorPin, new List<RWVal>());                
            }

            //Add the combined RW val to the report
            report.PinRWValues[connectorPin].Add(rw);
        }
    }
}
