/*
 * Turns a connection-test error record into a CTErrorReport that pairs a message with read/write
 * values for each test. CreateErrorReport is the entry point. It picks the undetected or detected
 * builder from the error's flag, and that builder sets Text and attaches nets.
 * GenerateReadWriteValues then fills in per-test values. It writes primary net or pin values for
 * the error's type, then adds logic-block values in DC/AC mode or termination-net values in other
 * modes. The only shared state is the connection test object, whose per-mode test counts and
 * fixture-reduction setting are read while values are generated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Encapsulates the logic to produce error reports from the errors produced by the connection test algorithm.
    /// </summary>
    public class ErrorReporter
    {
        /// <summary>
        /// Only read here: ActualNumTests is indexed by the error's found mode, and
        /// ReduceTestFixtureData is passed through to pin-level value reporting.
        /// </summary>
        private ConnTestCommon m_core;

        /// <summary>
        /// Default constructor for <see cref="ErrorReporter"/>.
        /// </summary>
        /// <param name="connTestObject">The connection test object to which this class instance will be passed, and will 
        /// connect test errors.</param>
        public ErrorReporter(ConnTestCommon connTestObject)
        {
            // There is no null check, so a null argument only fails once read/write values are
            // generated for one of the error types that use m_core.
            m_core = connTestObject;
        }

        /// <summary>
        /// Works in two stages: primary values chosen by error type, then extras chosen by the mode
        /// the error was found in. The second stage runs for every error type, including ones the
        /// switch ignores.
        /// </summary>
        private void GenerateReadWriteValues(CTErrorReport report, CTErrorInfo error)
        {
            switch (error.ErrorType)
            {
                case CTErrorType.E_CT_TE_NET_SHORTED:
                case CTErrorType.E_CT_TE_NET_INVERTED_SHORT:
                case CTErrorType.E_CT_TE_PWR_NET_SHORT:
                case CTErrorType.E_CT_TE_NET_UNEXPECTED_LOGIC_VALUE:
                    // When a set of short nets is present, values are reported per net; a
                    // single-net error falls back to per-pin values, which also take the
                    // fixture-reduction setting.
                    if (error.ShortNets != null)
                    {
                        // The mode enum is cast to int to index ActualNumTests, so that array
                        // needs an entry for every mode an error can be found in.
                        error.ReportNetRWValues(report, m_core.ActualNumTests[(int)error.ErrorFoundMode]);
                    }
                    else
                    {
                        error.ReportPinRWValues(report, m_core.ActualNumTests[(int)error.ErrorFoundMode], m_core.ReduceTestFixtureData);
                    }
                    break;
                case CTErrorType.E_CT_TE_PWR_STUCK_AT_0:
                case CTErrorType.E_CT_TE_PWR_STUCK_AT_1:
                case CTErrorType.E_CT_TE_AMBIG_PWR_STUCK_AT:
                case CTErrorType.E_CT_TE_OPEN:
                case CTErrorType.E_CT_IE_UNDETERMINED:
                case CTErrorType.E_CT_TE_PWR_NET_OPEN:
                    error.ReportPinRWValues(report, m_core.ActualNumTests[(int)error.ErrorFoundMode], m_core.ReduceTestFixtureData);
                    break;
                // Other types get no primary values here but still reach the mode-dependent step
                // below.
                default:
                    break;
            }

            // In DC or AC mode only shorts and unexpected logic values get logic-block extras.
            // Every other mode always goes to the termination step, even when the partner list
            // ends up empty.
            if (error.ErrorFoundMode == CTMode.CT_DC || error.ErrorFoundMode == CTMode.CT_AC)
            {
                if (error.ErrorType == CTErrorType.E_CT_TE_NET_SHORTED || error.ErrorType == CTErrorType.E_CT_TE_NET_UNEXPECTED_LOGIC_VALUE)
                {
                    GenerateSupplementaryRWValues(report, error);
                }
            }
            else
            {
                // Collects the differential-termination partners of the nets involved in the
                // error.
                List<RTNet> termNets = new List<RTNet>();
                if (error.ErrorType == CTErrorType.E_CT_TE_NET_SHORTED || error.ErrorType == CTErrorType.E_CT_TE_PWR_NET_SHORT)
                {
                    // A single short net has no group to check against, so the list stays empty
                    // and only an empty termination group is produced.
                    if (error.ShortNets != null && error.ShortNets.Count > 1)
                    {
                        //put all the networks that should/shouldn't be shorted into a list.
                        foreach (RTNetBase n in error.ShortNets)
                        {
                            foreach (RTNet t in n.DiffTerminatedNets)
                            {
                                // Partners already in the short set are skipped. For ShortNets {A,
                                // B} where A lists partners {B, C}, only C is added. If B also
                                // lists C, C is added a second time and later gets its own group.
                                if (!error.ShortNets.Contains(t))
                                {
                                    termNets.Add(t);
                                }
                            }
                        }
                    }
                }
                else if (error.Net.DiffTerminatedNets.Any())
                {
                    // Non-short errors use the partners of the error's single net directly.
                    termNets.AddRange(error.Net.DiffTerminatedNets);
                }
                // Called even with an empty list, which still replaces RelatedTerminationRWValues
                // with an empty group.
                GenerateTerminationRWVals(report, error, termNets);
            }
        }

        /// <summary>
        /// Builds one table per logic block on each involved net, keyed by the block's nodes. The
        /// type and mode guards are repeated from the caller, so a direct call with any other error
        /// returns early and leaves the report untouched.
        /// </summary>
        private void GenerateSupplementaryRWValues(CTErrorReport report, CTErrorInfo err)
        {
            // A bitwise test on the error type: the method continues only when ErrorType shares at
            // least one bit with either of the two listed types.
            if ((err.ErrorType & (CTErrorType.E_CT_TE_NET_SHORTED | CTErrorType.E_CT_TE_NET_UNEXPECTED_LOGIC_VALUE)) == 0)
            {
                // not a short or unexpected logic value error
                return;
            }

            if ((err.ErrorFoundMode != CTMode.CT_AC) && (err.ErrorFoundMode != CTMode.CT_DC))
            {
                return;
            }

            // Any earlier logic-block values on the report are discarded by this assignment.
            report.RelatedLogicBlockRWValues = new CTErrorReport.GroupedRWVals<RTLogicBlockNode>();
            List<RTNetBase> netsToCheck;
            // A single-net error is wrapped in a one-element list so both cases go through the
            // same loop.
            if (err.ShortNets == null)
            {
                netsToCheck = new List<RTNetBase>();
                netsToCheck.Add(err.Net);
            }
            else
            {
                netsToCheck = err.ShortNets;
            }

            foreach (RTNetBase relNet in netsToCheck)
            {
                RTNet n = relNet as RTNet;
                // A logic block connected to two of the involved nets is visited once per net and
                // added as a separate group each time.
                foreach (RTLogicBlock lb in n.LogicBlocks)
                {
                    Dictionary<RTLogicBlockNode, List<RWVal>> d = new Dictionary<RTLogicBlockNode, List<RWVal>>();
                    foreach (RTLogicBlockNode lbn in lb.Nodes)
                    {
                        // Each node shows the data of its own relevant net in the error's mode. A
                        // null entry leaves the node with an empty list, which is still added.
                        CTNetInfo i = lbn.RelevantNet.ConnTest[err.ErrorFoundMode];
                        List<RWVal> rwValues = new List<RWVal>();
                        if (i != null)
                        {
                            // Ordinary errors produce one entry for each test from 0 to
                            // NumTests-1. ICT errors produce one entry for each test number listed
                            // in IctErrorTests.
                            if (!err.IctTestError)
                            {
                                for (int t = 0; t < report.NumTests; t++)
                                {
                                    // '-' marks a floating or missing value in either column.
                                    char rVal = '-', wVal = '-';
                                    bool driven = false;
                                    // Tests past the end of Read get "-/-" entries. With NumTests
                                    // 8 and a Read length of 5, tests 5 to 7 show '-'. Write and
                                    // LogicOutputting are indexed under the same bound, so they
                                    // must be at least as long as Read.
                                    if (!err.IctTestError && i.Read != null && i.Read.Length > t)
                                    {
                                        if (i.Read[t] != CTValue.CT_FLOAT)
                                        {
                                            // The character shown is the CTValue's underlying
                                            // value cast straight to char.
                                            rVal = (char)i.Read[t];
                                        }
                                        if (i.Write[t] != CTValue.CT_FLOAT)
                                        {
                                            wVal = (char)i.Write[t];
                                            // Driven is only set for a test that has a written
                                            // value while logic was outputting.
                                            if (i.LogicOutputting[t])
                                            {
                                                driven = true;
                                            }
                                        }
                                    }
                                    RWVal v = new RWVal(t, rVal, wVal, driven);
                                    rwValues.Add(v);
                                }
                            }
                            else
                            {
                                foreach (int errTest in report.IctErrorTests)
                                {
                                    char rVal = '-', wVal = '-';
                                    bool driven = false;
                                    // IctTestData is indexed by the test number itself, not by its
                                    // position in the list.
                                    if (i.IctTestData[errTest].ReadVal != CTValue.CT_FLOAT)
                                    {
                                        rVal = (char)i.IctTestData[errTest].ReadVal;
                                    }
                                    if (i.IctTestData[errTest].DrivenVal != CTNetDrive.CT_ND_FLOAT)
                                    {
                                        // Maps the drive state onto a CTValue. Any non-float drive
                                        // other than one or zero stays CT_FLOAT, so wVal becomes
                                        // that value's character rather than '-'.
                                        CTNetDrive drive = i.IctTestData[errTest].DrivenVal;
                                        CTValue v = CTValue.CT_FLOAT;
                                        if (drive == CTNetDrive.CT_ND_ONE)
                                        {
                                            v = CTValue.CT_ONE;
                                        }
                                        else if (drive == CTNetDrive.CT_ND_ZERO)
                                        {
                                            v = CTValue.CT_ZERO;
                                        }
                                        wVal = (char)v;
                                        if (i.IctTestData[errTest].LogicDriven)
                                        {
                                            driven = true;
                                        }
                                    }
                                    // The entry is keyed by the ICT test number, so these tables
                                    // can skip test indices.
                                    RWVal v2 = new RWVal(errTest, rVal, wVal, driven);
                                    rwValues.Add(v2);
                                }
                            }
                        }
                        // If a node appears twice in lb.Nodes, only its first list is kept.
                        if (!d.ContainsKey(lbn))
                        {
                            d.Add(lbn, rwValues);
                        }
                    }
                    report.RelatedLogicBlockRWValues.Add(d);
                }
            }
        }

        /// <summary>
        /// Produces one group per termination net, each holding per-test read/write values from
        /// that net's data in the error's mode. Driven is always false here.
        /// </summary>
        internal void GenerateTerminationRWVals(CTErrorReport report, CTErrorInfo err, List<RTNet> termNets)
        {
            if (err.ErrorFoundMode == CTMode.CT_AC && err.ErrorFoundMode == CTMode.CT_DC)
            {
                return;
            }

            // An empty termNets leaves a fresh, empty group on the report, replacing any earlier
            // one.
            report.RelatedTerminationRWValues = new CTErrorReport.GroupedRWVals<RTNetBase>();
            foreach (RTNet n in termNets)
            {
                Dictionary<RTNetBase, List<RWVal>> d = new Dictionary<RTNetBase, List<RWVal>>();
                List<RWVal> rwValues = new List<RWVal>();

                for (int t = 0; t < report.NumTests; t++)
                {
                    char rVal = '-', wVal = '-';
                    bool driven = false; // can't set driven for termination net
                    CTNetInfo i = n.ConnTest[err.ErrorFoundMode];
                    if (i != null)
                    {
                        // Unlike the logic-block path there is no length check, so Read and Write
                        // must hold at least report.NumTests entries whenever the net has data for
                        // this mode.
                        if (i.Read[t] != CTValue.CT_FLOAT)
                        {
                            rVal = (char)i.Read[t];
                        }
                        if (i.Write[t] != CTValue.CT_FLOAT)
                        {
                            wVal = (char)i.Write[t];
                        }
                    }
                    RWVal v = new RWVal(t, rVal, wVal, driven);
                    rwValues.Add(v);
                }
                if (!d.ContainsKey(n))
                {
                    d.Add(n, rwValues);
                }
                report.RelatedTerminationRWValues.Add(d);
            }
        }

        /// <summary>
        /// Text holds bracketed placeholders such as [nets], [linknets:...] and [possopen] rather
        /// than net names. The nets themselves are attached through AddNet and PossOpenNet.
        /// </summary>
        private CTErrorReport CreateDetectedErrorReport(CTErrorInfo error)
        {
            CTErrorReport report = new CTErrorReport(error.ErrorType, error.ErrorFoundMode);
            switch (error.ErrorType)
            {
                case CTErrorType.E_CT_TE_NET_SHORTED:
                    // A short error without a short-net set is reported against its single net as
                    // a possible short or a foreign driver.
                    if (error.ShortNets == null)
                    {
                        report.Text = "Error on net [nets]: Either it is shorted to another net or a non-JTAG pin is also driving the net.";
                        report.AddNet(error.Net);
                    }
                    else
                    {
                        report.Text = "Error: [linknets:Short found between nets]: [nets].";
                        foreach (RTNetBase n in error.ShortNets)
                        {
                            report.AddNet(n);
                        }
                    }
                    break;
                case CTErrorType.E_CT_TE_NET_INVERTED_SHORT:
                    report.Text = "Error: [linknets:Inverted short found between nets]: [nets].";
                    // Inverted shorts always read ShortNets, so errors of this type need it to be
                    // non-null.
                    foreach (RTNetBase n in error.ShortNets)
                    {
                        report.AddNet(n);
                    }
                    break;
                case CTErrorType.E_CT_TE_PWR_STUCK_AT_0:
                    report.Text = "Error on net [nets]: Stuck at 0.";
                    report.AddNet(error.Net);
                    break;
                case CTErrorType.E_CT_TE_PWR_STUCK_AT_1:
                    report.Text = "Error on net [nets]: Stuck at 1.";
                    report.AddNet(error.Net);
                    break;
                case CTErrorType.E_CT_TE_AMBIG_PWR_STUCK_AT:
                    report.Text = "Error on net [nets]: Conflicting Stuck-at values in DC and AC testing.";
                    report.AddNet(error.Net);
                    break;
                case CTErrorType.E_CT_TE_OPEN:
                    report.AddNet(error.Net);
                    // The message is chosen in order: a specific open pin (worded by whether logic
                    // is involved), then the power/ground wording with a count of open pins, then
                    // the generic open between JTAG pins.
                    if (error.OpenPin != null)
                    {
                        if (!error.LogicInvolvedInOpenError)
                        {
                            report.Text = string.Format("Error on net [nets]: Pin {0} is open circuit.", error.OpenPin.DisplayName);
                        }
                        else
                        {
                            report.Text = string.Format("Error on net [nets]: Open circuit error detected between JTAG pin {0} and logic gate on net.",
                                error.OpenPin.DisplayName);
                        }
                    }
                    else if (error.Net.IsPowerGround)
                    {
                        if (error.OpenPinsInPwrGndNetOpen != null && error.OpenPinsInPwrGndNetOpen.Count > 0)
                        {
                            report.Text = string.Format("Error on Power/Ground net [nets]: {0} pins are open-circuit or read the wrong value during the tests.", error.OpenPinsInPwrGndNetOpen.Count);
                        }
                        else
                        {
                            report.Text = "Error on net [nets]: Open circuit error, or power/ground net recorded wrong voltage level.";
                        }
                    }
                    else
                    {
                        report.Text = "Error on net [nets]: Open circuit error between the JTAG pins.";
                    }
                    break;
                case CTErrorType.E_CT_IE_UNDETERMINED:
                    report.Text = "Error on net [nets]: Undetermined error (possible open pin).";
                    report.AddNet(error.Net);
                    break;
                case CTErrorType.E_CT_TE_PWR_NET_OPEN:
                    // The suffix begins with its own ": ", so it is appended directly after the
                    // placeholder.
                    StringBuilder txtaddition = GetPullErrorAdditionalText(error);
                    report.Text = $"Error on net [nets]{txtaddition}";
                    report.AddNet(error.Net);
                    break;
                case CTErrorType.E_CT_TE_PWR_NET_SHORT:
                    report.Text = "Error: [linknets:Differential signal error detected on nets] [nets]: nets unexpectedly did not read opposite values.";
                    foreach (RTNetBase n in error.ShortNets)
                    {
                        report.AddNet(n);
                    }
                    break;
                case CTErrorType.E_CT_TE_NET_UNEXPECTED_LOGIC_VALUE:
                    report.Text = "Error: Unexpected value on logic net [nets].";
                    report.AddNet(error.Net);
                    break;
                default:
                    // Any error type not listed here aborts report creation instead of returning a
                    // report without text.
                    throw new ConnTestSetupException("Unrecognised error type found by connection test. Please contact MELMELIA for support.");
            }
            // The possible-open note is appended after every type's message and records the
            // related net separately.
            if (error.RelatedPossibleOpenPresent)
            {
                report.Text += " This error could also imply an Open circuit error on net [possopen].";
                report.PossOpenNet = error.RelatedPossibleOpenNet;
            }

            return report;
        }

        /// <summary>
        /// Builds the message tail for a pull error. Direction comes from the net's float value,
        /// and any value other than Float1 is worded as a pull-down. The wording changes when the
        /// pull comes from a device rather than an external provider.
        /// </summary>
        private static StringBuilder GetPullErrorAdditionalText(CTErrorInfo error)
        {
            StringBuilder txtaddition = new StringBuilder();
            if (error.Net.Float == FloatValue.Float1)
            {
                if (error.Net.FloatSetBy != FloatSource.FLOATSOURCE_DEVICE)
                {
                    txtaddition.Append(": Pull-up net is not pulled up properly.");
                    // The provider list is added through string concatenation, so its string form
                    // appears as-is after "pulled by".
                    if (error.Net.FloatProvidersAsList != null)
                    {
                        txtaddition.Append("\nNet should be pulled by " + error.Net.FloatProvidersAsList + ".");
                    }
                }
                else
                {
                    txtaddition.Append(": net is not pulled up but device on net has internal pull-up.");
                }
            }
            else
            {
                if (error.Net.FloatSetBy != FloatSource.FLOATSOURCE_DEVICE)
                {
                    txtaddition.Append(": Pull-down net is not pulled down properly.");
                    if (error.Net.FloatProvidersAsList != null)
                    {
                        txtaddition.Append("\nNet should be pulled by " + error.Net.FloatProvidersAsList + ".");
                    }
                }
                else
                {
                    txtaddition.Append(": net is not pulled down but device on net has internal pull-down.");
                }
            }
            // OpenPin only acts as a flag here; its name is not included in the text.
            if (error.OpenPin != null)
            {
                txtaddition.Append("\nThe test results indicate that there may also be an open circuit fault on this net.\n");
                txtaddition.Append("This could be a pin on a JTAG device which is not making good contact or an open circuit within the net.");
            }

            return txtaddition;
        }

        /// <summary>
        /// Covers errors whose expected condition was not observed. Types listed in the switch
        /// without their own message throw. Unlisted types, such as a pull error or an unexpected
        /// logic value, return the report without Text set or nets added here.
        /// </summary>
        private CTErrorReport CreateUndetectedErrorReport(CTErrorInfo error)
        {
            var report = new CTErrorReport(error.ErrorType, error.ErrorFoundMode);

            switch (error.ErrorType)
            {
                case CTErrorType.E_CT_TE_NET_INVERTED_SHORT:
                    report.Text = "Error: [linknets:Nets appear not to have (expected) inverted values]: [nets].";
                    foreach (RTNetBase n in error.ShortNets)
                    {
                        report.AddNet(n);
                    }
                    break;
                case CTErrorType.E_CT_TE_NET_SHORTED:
                    // Nets joined by differential termination are expected to read as shorted at
                    // DC, so the absence of that short is what gets reported.
                    report.Text = "[linknets:Error on terminated nets] [nets]: DIFF_TERM-Terminated nets should appear shorted at DC (if one of these nets is Power/Ground perhaps the connection should be PULL?)";
                    foreach (RTNetBase n in error.ShortNets)
                    {
                        report.AddNet(n);
                    }
                    break;
                case CTErrorType.E_CT_TE_PWR_STUCK_AT_0:
                case CTErrorType.E_CT_TE_PWR_STUCK_AT_1:
                case CTErrorType.E_CT_TE_AMBIG_PWR_STUCK_AT:
                case CTErrorType.E_CT_TE_OPEN:
                case CTErrorType.E_CT_IE_UNDETERMINED:
                case CTErrorType.E_CT_TE_PWR_NET_SHORT:
                    throw new ConnTestRuntimeException("Connection test internal error: required error generated of invalid type.");
                default:
                    break;
            }

            return report;
        }

        /// <summary>
        /// Generate an error report based on a <see cref="CTErrorInfo"/> object.
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public CTErrorReport CreateErrorReport(CTErrorInfo error)
        {
            CTErrorReport report;
            // ErrorUndetected only chooses the message builder; both paths then go through the
            // same read/write value generation.
            if (error.ErrorUndetected)
            {
                report = CreateUndetectedErrorReport(error);
            }
            else
            {
                report = CreateDetectedErrorReport(error);
            }

            // This runs after the text and nets are set, and it adds per-test values according to
            // the error's type and the mode it was found in.
            GenerateReadWriteValues(report, error);

            return report;
        }
    }
}
