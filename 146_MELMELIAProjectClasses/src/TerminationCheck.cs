/*
 * Checks how the JTAG signals of a boundary-scan chain are terminated. It looks for pull resistors
 * on the TDI/TDO connector nets and on the TMS/TRST nets, for a series resistor between the last
 * device's TDO and the chain's TDO pin, and for a resistor, or a resistor with a capacitor, from
 * TCK to ground. Check clears earlier results, then runs the individual checks only when the chain
 * enables termination checking and is complete. Resistor and capacitor values come from BOM data,
 * either numeric or parsed from text, with a negative result meaning unknown. A missing part is
 * reported as an error, and an unknown or out-of-range value as a warning. When the constructor
 * flag is set, the AddError override turns every error into a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Autofac;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    [Lifetime(Lifetime.PerDependency)]
    public class TerminationCheck : ChainCheckBase
    {
        /// <summary>
        /// When true, AddError reroutes every error to a warning carrying only the error's raw
        /// message.
        /// </summary>
        private readonly bool m_convertErrorsToWarnings;

        /// <summary>
        /// Supplies the reference-designator patterns that let a series resistor with an unreadable
        /// value still be reported, instead of being treated as absent.
        /// </summary>
        private static readonly BomDeviceFilters DefaultDeviceRegex = BomDeviceFilters.Default;

        /// <summary>
        /// Accepted pull range in ohms, 1 kΩ to 50 kΩ, shared by the TDI, TDO, TMS and TRST checks.
        /// </summary>
        private const decimal m_pullMin = 1000m;
        private const decimal m_pullMax = 50000m;

        /// <summary>
        /// Accepted range in ohms for the largest series resistor found on the route from the last
        /// device's TDO to the chain TDO pin.
        /// </summary>
        private const decimal m_tdoSeriesConnectorMin = 10m;
        private const decimal m_tdoSeriesConnectorMax = 51m;

        /// <summary>
        /// TCK resistor range used when a capacitor to ground follows the resistor; the 68 Ω value
        /// only appears in messages as the recommendation.
        /// </summary>
        private const decimal m_tckResistorWithCapMin = 25m;
        private const decimal m_tckResistorWithCapRecommended = 68m;
        private const decimal m_tckResistorWithCapMax = 100m;

        /// <summary>
        /// Capacitances in farads: 100 pF is recommended, and anything above 200 pF raises a
        /// warning.
        /// </summary>
        private const decimal m_tckCapRecommended = 0.0000000001m;
        private const decimal m_tckCapMax = 0.0000000002m;

        /// <summary>
        /// TCK range used when the termination to ground is resistive only, with no capacitor
        /// found.
        /// </summary>
        private const decimal m_tckResistorOnlyMin = 100m;
        private const decimal m_tckResistorOnlyMax = 150m;

        private const char Omega = 'Ω';

        public TerminationCheck(IChainDescription chain, bool convertErrorsToWarnings)
            : base(chain)
        {
            m_convertErrorsToWarnings = convertErrorsToWarnings;
        }

        /// <summary>
        /// The return value says whether the checks ran, not whether they passed; false means the
        /// chain excludes termination checking or is incomplete, and the findings are left in the
        /// error and warning lists.
        /// </summary>
        public override bool Check()
        {
            // Runs before the checks so that calling Check again does not pile new findings on top
            // of old ones.
            StartCheck();
            bool needCheck = m_chain.IncludeTerminationCheck && m_chain.IsChainComplete;
            if (needCheck)
            {
                CheckTapConnectorPull(NCPinType.JtagTdi);
                CheckTapConnectorPull(NCPinType.JtagTdo);
                CheckJtagPull(NCPinType.JtagTms);
                CheckJtagPull(NCPinType.JtagTestRST);
                CheckTdoSeriesResistor();
                CheckTckSeriesResistorCap();
            }
            return needCheck;
        }

        public void StartCheck()
        {
            ClearAllErrorsAndWarnings();
        }

        internal void CheckTapConnectorPull(NCPinType pinType)
        {
            switch (pinType)
            {
                case NCPinType.JtagTdi:
                case NCPinType.JtagTdo:
                    {
                        // Starts at -1 and is incremented before the null check, so index stays
                        // equal to the position in the pin list (used as the chain number for the
                        // display name) even when entries are skipped.
                        int index = -1;
                        foreach (ChainDescriptionPin chainPin in pinType == NCPinType.JtagTdi ? m_chain.TdiPins : m_chain.TdoPins)
                        {
                            ++index;
                            var pin = chainPin?.Pin?.NCPin;
                            if (pin == null)
                                continue;

                            var chainName = GetChainNameToDisplay(index);
                            bool foundPower = false;
                            // First search: the supernet's pull connectors. The first connector
                            // with any pin on a power net whose first pin's component has BOM data
                            // is accepted, even if that BOM has no numeric resistance.
                            foreach (var pull in pin.Net.SuperNet.PullConnectors)
                            {
                                if (pull.Pins.Any(p => p.Net.Category == NetCategory.Power))
                                {
                                    var comp = pull.Pins.First().Component;
                                    if (comp.Bom != null)
                                    {
                                        foundPower = true;
                                        CheckTdiPullResistorValue(comp, pinType, chainName);
                                        break;
                                    }
                                }
                            }
                            if (!foundPower)
                            {
                                // Fallback search: two-pin components on the net that touch power
                                // or ground. Unlike the first search, this one also requires a
                                // numeric BOM resistance.
                                foreach (var comp in AllTwoPinComponentsWithPower(pin))
                                {
                                    if (comp.Pins.Any(p => p.Net.Category == NetCategory.Power) && comp.Bom?.ResistanceValue != null)
                                    {
                                        foundPower = true;
                                        CheckTdiPullResistorValue(comp, pinType, chainName);
                                        break;
                                    }
                                }
                            }

                            if (!foundPower)
                            {
                                var msg = FormattableMessage.Construct(
                                              $"{pinType} signal{m_optionalChainArgument.Apply(chainName)} (net {pin.Net.ToLink()}) should be pulled to power with resistor between ",
                                              $"{FormatResistance(m_pullMin)} and {FormatResistance(m_pullMax)}.");
                                AddError(new Error(msg));
                            }
                        }
                        return;
                    }
            }
            // Reached for any pin type other than TDI or TDO, since only those cases return from
            // the switch.
            throw new ArgumentException("Invalid pin type");
        }

        private void CheckTdiPullResistorValue(NCComponent comp, NCPinType pinType, string chainName)
        {
            // Prefers the numeric BOM resistance and otherwise parses the value text. For example,
            // 4.7 kΩ gives 4700 and passes, while 100 kΩ gives 100000, exceeds 50000 and warns.
            var value = ((decimal?)comp.Bom.ResistanceValue) ?? comp.Bom.ParseValueAsResistance();
            if (value < 0)
            {
                AddWarning(new Warning(WarningId.TdiTerminationUnknownValue, comp.ToLink(), pinType, chainName, FormatResistance(m_pullMin), FormatResistance(m_pullMax)));
                return;
            }
            if (value < m_pullMin || value > m_pullMax)
                AddWarning(new Warning(WarningId.TdiNotTerminatedCorrectly, pinType, chainName, comp.ToLink(), FormatResistance(value), FormatResistance(m_pullMin), FormatResistance(m_pullMax)));
        }

        internal void CheckJtagPull(NCPinType pinType)
        {
            switch (pinType)
            {
                case NCPinType.JtagTms:
                case NCPinType.JtagTestRST:
                    // Shared across all four chains, so a TMS or TRST supernet common to several
                    // devices or chains is checked and reported only once.
                    var netsDone = new List<NCNetBase>();
                    // We found a case where some devices had two TDI pins with the same net (and not all with a resistor)
                    // and others had only one TDI pin, hence need to check each net only once.
                    for (int chainNumber = 0; chainNumber < 4; ++chainNumber)
                    {
                        // Chains are indexed 0 to 3, and undefined TAPs are skipped.
                        if (m_chain.TapsDefined[chainNumber] == false)
                            continue;
                        var chainName = GetChainNameToDisplay(chainNumber);
                        foreach (var comp in m_chain.GetChainOrder(chainNumber))
                        {
                            var pin = comp.TapPin[pinType];
                            if (pin == null)
                                continue;
                            // When the component has an owning Mcd, the check uses the Mcd pin on
                            // the same supernet instead; the device is skipped if there is no such
                            // pin.
                            if (comp.GetOwningMcd() != null)
                            {
                                var mcd = comp.GetOwningMcd();
                                pin = mcd.Pins.FirstOrDefault(p => p.Net.SuperNet == pin.Net.SuperNet);
                                if (pin == null)
                                    continue;
                            }

                            if (netsDone.Contains(pin.Net.SuperNet))
                                continue;

                            var net = pin.Net;
                            netsDone.Add(net.SuperNet);
                            var foundPower = false;
                            foreach (var pull in net.SuperNet.PullConnectors)
                            {
                                var comp1 = pull.Pins.First().Component;
                                // The connector pin on a different supernet is the far side, and
                                // it decides whether the pull goes to power or not.
                                var pin2 = pull.Pins.FirstOrDefault(p => !(p.Net.SuperNet == net.SuperNet));
                                if (comp1.Bom != null)
                                {
                                    // A false result means this resistor does not count as the
                                    // pull (TMS pulled away from power), so the search moves on to
                                    // the next connector.
                                    foundPower = CheckTmsPullResistorValue(comp1, pinType, chainName, pin2);
                                    if (foundPower)
                                        break;
                                }
                            }
                            if (!foundPower)
                            {
                                foreach (var comp1 in AllTwoPinComponentsWithPower(pin))
                                {
                                    var pin2 = comp1.Pins.FirstOrDefault(p => !(p.Net.SuperNet == net.SuperNet));
                                    // The fallback accepts only components with a numeric BOM
                                    // resistance; a component rejected by the value check does not
                                    // stop the loop.
                                    if (comp1.Bom?.ResistanceValue != null)
                                    {
                                        foundPower = CheckTmsPullResistorValue(comp1, pinType, chainName, pin2);
                                        if (foundPower)
                                            break;
                                    }
                                }
                            }
                            if (!foundPower)
                            {
                                // The message names ground as an option only for TRST, matching
                                // what CheckTmsPullResistorValue accepts.
                                var msg = FormattableMessage.Construct(
                                              $"{pinType} signal{m_optionalChainArgument.Apply(chainName)} (net {net.ToLink()}) should be pulled to ",
                                              $"power{(pinType == NCPinType.JtagTestRST ? " or ground" : "")} with resistor between ",
                                              $"{FormatResistance(m_pullMin)} and {FormatResistance(m_pullMax)}.");
                                AddError(new Error(msg));
                            }
                        }
                    }
                    return;
            }
            throw new ArgumentException("Invalid pin type");
        }

        /// <summary>
        /// For TMS only a resistor whose far side is on a power net counts, while TRST accepts any
        /// far side and labels a non-power one as "ground". The method returns true once the
        /// resistor counts as the pull, even if its value is unknown or out of range, so the caller
        /// stops searching. For example, a 10 kΩ TRST resistor to GND is accepted with no warning.
        /// </summary>
        private bool CheckTmsPullResistorValue(NCComponent comp, NCPinType pinType, string chainName, NCPin otherSidePin)
        {
            // A null otherSidePin gives false here, so for TMS it is rejected.
            bool isOnPower = otherSidePin?.Net.Category == NetCategory.Power;
            if (pinType == NCPinType.JtagTms && !isOnPower)
                return false;

            var value = ((decimal?)comp.Bom.ResistanceValue) ?? comp.Bom.ParseValueAsResistance();
            if (value < 0)
                AddWarning(new Warning(WarningId.TmsTerminationUnknownValue, comp.ToLink(), pinType, chainName, FormatResistance(m_pullMin), FormatResistance(m_pullMax)));
            else if (value < m_pullMin || value > m_pullMax)
                AddWarning(new Warning(WarningId.TmsNotTerminatedCorrectly, pinType, chainName, isOnPower ? "power" : "ground", comp.ToLink(), FormatResistance(value), FormatResistance(m_pullMin), FormatResistance(m_pullMax)));
            return true;
        }

        internal void CheckTdoSeriesResistor()
        {
            for (int chainNumber = 0; chainNumber < 4; ++chainNumber)
            {
                if (m_chain.TapsDefined[chainNumber] == false)
                    continue;
                var chainName = GetChainNameToDisplay(chainNumber);
                var lastDevice = m_chain.GetChainOrder(chainNumber).LastOrDefault();
                var lastJtagTdoPin = lastDevice?.TapPin[NCPinType.JtagTdo];
                var tdoPin = m_chain.GetTDOPin(chainNumber)?.Pin?.NCPin;
                // Skips the chain when either end of the TDO path is missing, so no error is
                // raised.
                if (lastJtagTdoPin == null || tdoPin == null)
                    continue;

                // The last device's TDO pin is replaced by its owning Mcd pin on the same
                // supernet, and the Mcd becomes the device named in messages.
                if (lastDevice.GetOwningMcd() != null)
                {
                    lastDevice = lastDevice.GetOwningMcd();
                    lastJtagTdoPin = lastDevice.Pins.FirstOrDefault(p => p.Net.SuperNet == lastJtagTdoPin.Net.SuperNet);
                    if (lastJtagTdoPin == null)
                        continue;
                }
                // The list starts with the last device's TDO pin. After a route to the chain TDO
                // pin is found, GetSeriesResistorsWithValues scans this list for components that
                // appear with both of their pins.
                List<NCPin> pinList = new List<NCPin>() { lastJtagTdoPin };
                if (NCCircuit.FindRoute(pinList, tdoPin))
                {
                    var seriesResistors = GetSeriesResistorsWithValues(pinList);
                    // Takes the highest-valued series resistor. When there is none, the (null, -1)
                    // default makes comp null and leads to the missing-resistor error. For
                    // example, resistors of 0 Ω and 22 Ω on the route select 22, which is inside
                    // 10–51, so there is no warning.
                    var maxSeriesResistor = seriesResistors.Any() ? seriesResistors.OrderByDescending(r => r.Resistance).FirstOrDefault() : (null, -1);
                    var comp = maxSeriesResistor.Component;
                    var value = maxSeriesResistor.Resistance;
                    if (comp == null)
                    {
                        var msg = FormattableMessage.Construct(
                                      $"TDO signal{m_optionalChainArgument.Apply(chainName)} (net {tdoPin.Net.ToLink()}) has no series resistor between it and the TDO pin of the last JTAG device ({lastDevice.ToLink():c}). ",
                                      $"Recommended value is between {FormatResistance(m_tdoSeriesConnectorMin)} and {FormatResistance(m_tdoSeriesConnectorMax)}.");
                        AddError(new Error(msg));
                    }
                    else if (value < 0)
                        AddWarning(new Warning(WarningId.TdoSeriesResistorUnknownValue, comp.ToLink(), chainName, FormatResistance(m_tdoSeriesConnectorMin), FormatResistance(m_tdoSeriesConnectorMax)));
                    else if (value < m_tdoSeriesConnectorMin || value > m_tdoSeriesConnectorMax)
                        AddWarning(new Warning(WarningId.TdoSeriesResistorWrongValue, chainName, comp.ToLink(), FormatResistance(value), lastDevice.ToLink(), FormatResistance(m_tdoSeriesConnectorMin), FormatResistance(m_tdoSeriesConnectorMax)));
                }
            }
        }

        private IEnumerable<(NCComponent Component, decimal Resistance)> GetSeriesResistorsWithValues(IEnumerable<NCPin> pinList)
        {
            // Keeps components that appear exactly twice in the pin list, meaning both pins lie on
            // the route, so a resistor merely hanging off the route is excluded.
            var twoPinComponents = pinList.Select(p => p.Component).GroupBy(c => c, (c => c)).Where(g => g.Count() == 2).Select(g => g.Key);
            var seriesResistors = twoPinComponents.Where(c => c.IsSeriesResistor() || c.IsSeriesResistorPack());
            
            foreach (var comp in seriesResistors)
            {
                var value = ((decimal?)comp.Bom.ResistanceValue) ?? comp.Bom.ParseValueAsResistance();

                // A resistor with a negative (unknown) value is kept only if its reference matches
                // a resistor or resistor-pack pattern, so it is reported as an unknown value
                // rather than silently dropped.
                if (value >= 0 || MatchesResistorRegex(comp.Reference))
                    yield return (comp, value);
            }
        }

        private bool MatchesResistorRegex(string reference)
        {
            // Either pattern suffices. Matching ignores case, and whitespace inside the patterns
            // is ignored.
            return Regex.IsMatch(reference, DefaultDeviceRegex.ResistorRefRegex, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace) ||
                Regex.IsMatch(reference, DefaultDeviceRegex.ResistorPackRefRegex, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        }

        internal void CheckTckSeriesResistorCap()
        {
            // Shared across chains, so each TCK supernet is evaluated once.
            var netsDone = new List<NCNetBase>();
            for (int chainNumber = 0; chainNumber < 4; ++chainNumber)
            {
                if (m_chain.TapsDefined[chainNumber] == false)
                    continue;
                foreach (var comp in m_chain.GetChainOrder(chainNumber))
                {
                    var pin = comp.TapPin[NCPinType.JtagTck];
                    if (pin == null)
                        continue;
                    if (comp.GetOwningMcd() != null)
                    {
                        var mcd = comp.GetOwningMcd();
                        pin = mcd.Pins.FirstOrDefault(p => p.Net.SuperNet == pin.Net.SuperNet);
                        if (pin == null)
                            continue;
                    }
                    if (!netsDone.Contains(pin.Net.SuperNet))
                    {
                        var net = pin.Net;
                        netsDone.Add(net.SuperNet);
                        bool foundTermination = false;
                        NCComponent capacitor = null, comp2 = null;
                        decimal value = -1, capacitance = -1;
                        // Walks every pin on the TCK net looking for a two-pin resistor. A
                        // resistor straight to ground is a termination, one to power is ignored,
                        // and one to any other net is followed one step to a two-pin part that
                        // reaches ground.
                        foreach (var pin2 in net.AllConnectedPins)
                        {
                            if (foundTermination)
                                break;
                            comp2 = pin2.Component;
                            // Reassigned on every pass, so after the loop value and comp2 describe
                            // the last component examined, which is the terminating resistor when
                            // one was found.
                            value = ((decimal?)comp2.Bom.ResistanceValue) ?? comp2.Bom.ParseValueAsResistance();
                            // Skips parts that do not have exactly two pins or whose resistance
                            // cannot be read, so a multi-pin TAP device is never taken as the
                            // termination.
                            if (comp2.Pins.Count != 2 || value < 0)
                                continue;
                            var otherNetPin = comp2.Pins.First(p => p != pin2);
                            if (otherNetPin.Net.Category == NetCategory.Ground)
                            {
                                foundTermination = true;
                                break;
                            }
                            else if (otherNetPin.Net.Category == NetCategory.Power)
                            {
                                continue;
                            }
                            else
                            {
                                // The second part to ground either records a capacitor or adds its
                                // resistance to value. For example, 33 Ω followed by 47 Ω to
                                // ground gives 80 with no capacitor, which is below 100 and raises
                                // the resistor-only warning.
                                foreach (var comp3 in AllTwoPinComponentsWithPower(otherNetPin))
                                {
                                    // AllTwoPinComponentsWithPower only returns parts with a power
                                    // or ground pin, so First finds one here.
                                    var pin4 = comp3.Pins.First(p => p.Net.IsPowerGround);
                                    if(pin4.Net.Category == NetCategory.Ground)
                                    {
                                        if (TryGetCapacitorValue(comp3, out capacitance))
                                            capacitor = comp3;
                                        else
                                        {
                                            var val = ((decimal?)comp3.Bom.ResistanceValue) ?? comp3.Bom.ParseValueAsResistance();
                                            if (val >= 0)
                                                value += val;
                                        }
                                        // Ends the search at the first part that reaches ground,
                                        // even if that part's value could not be read.
                                        foundTermination = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!foundTermination)
                        {
                            var msg = FormattableMessage.Construct(
                                      $"TCK signal on net {net.ToLink()} has no termination. ",
                                      $"Recommendation is either a resistor to ground with a value between {FormatResistance(m_tckResistorOnlyMin)} and {FormatResistance(m_tckResistorOnlyMax)} ",
                                      $"or a {FormatResistance(m_tckResistorWithCapRecommended)} resistor in series with a {FormatCapacitance(m_tckCapRecommended)} capacitor to ground.");
                            AddError(new Error(msg));
                        }
                        else
                        {
                            if (capacitor == null)
                            {
                                if (value < m_tckResistorOnlyMin || value > m_tckResistorOnlyMax)
                                    AddWarning(new Warning(WarningId.TckTerminationResistorOnlyWrongValue, net.ToLink(), FormatResistance(value), FormatResistance(m_tckResistorOnlyMin), FormatResistance(m_tckResistorOnlyMax), FormatResistance(m_tckResistorWithCapRecommended), FormatCapacitance(m_tckCapRecommended)));
                                // Continue skips the capacitor check, which applies only when a
                                // capacitor was found.
                                continue;
                            }
                            else
                            {
                                if (value < m_tckResistorWithCapMin || value > m_tckResistorWithCapMax)
                                {
                                    AddWarning(new Warning(WarningId.TckTerminationResistorWithCapWrongValue, net.ToLink(), comp2.ToLink(), FormatResistance(value), FormatResistance(m_tckResistorWithCapRecommended)));
                                    // A resistor out of range in the resistor-plus-capacitor case
                                    // skips the capacitor check, so at most one warning is raised
                                    // per net.
                                    continue;
                                }
                            }
                        }
                        // Reached only with a capacitor present. For example, 220 pF (2.2e-10 F)
                        // exceeds the 2e-10 limit and warns.
                        if (capacitance > m_tckCapMax)
                            AddWarning(new Warning(WarningId.TckTerminationCapacitorWrongValue, net.ToLink(), capacitor.ToLink(), FormatCapacitance(capacitance), FormatCapacitance(m_tckCapRecommended)));
                    }
                }
            }
        }

        /// <summary>
        /// Collects distinct two-pin components on the pin's net, other than the pin's own
        /// component, that have at least one pin on a power or ground net, in the order the net
        /// lists its pins.
        /// </summary>
        private List<NCComponent> AllTwoPinComponentsWithPower(NCPin pin)
        {
            var twoPinComponentList = new List<NCComponent>();
            foreach (var pin2 in pin.Net.AllConnectedPins)
            {
                var comp = pin2.Component;
                if (comp == pin.Component)
                    continue;
                if (comp.Pins.Count == 2 && !twoPinComponentList.Contains(comp))
                {
                    if (comp.Pins.First().Net.IsPowerGround || comp.Pins.Last().Net.IsPowerGround)
                        twoPinComponentList.Add(comp);
                }
            }
            return twoPinComponentList;
        }

        private bool TryGetCapacitorValue(NCComponent cmp, out decimal value)
        {
            // A numeric BOM capacitance wins. Otherwise any readable resistance, numeric or
            // parsed, marks the part as a resistor and it is rejected, and only then is the text
            // parsed as a capacitance; value stays negative when the method returns false.
            value = cmp.Bom.CapacitanceValue ?? -1;
            if (value >= 0)
                return true;
            if (cmp.Bom.ResistanceValue != null || cmp.Bom.ParseValueAsResistance() >= 0)
                return false;
            value = cmp.Bom.ParseValueAsCapacitance();
            if (value >= 0)
                return true;
            return false;
        }

        private static string FormatResistance(decimal value)
        {
            // Appends the ohm sign to the standard form that BomDetails produces for the value.
            return $"{BomDetails.GetStandardForm(value)}{Omega}";
        }

        private static string FormatCapacitance(decimal value)
        {
            return $"{BomDetails.GetStandardForm(value)}F";
        }

        /// <summary>
        /// When conversion is on, only the error's raw message is kept for the new warning.
        /// </summary>
        protected override void AddError(Error e)
        {
            if (m_convertErrorsToWarnings)
                AddWarning(new Warning(e.RawMessage));
            else
                base.AddError(e);
        }
    }
}
