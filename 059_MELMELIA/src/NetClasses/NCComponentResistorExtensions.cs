using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public static class NCComponentResistorExtensions
    {
        /*
         * Determines if the given component is a resistor pack detected as a pull resistor.
         * 
         * @param cpt the component to check
         * @return true if the given device is a resistor pack detected as a pull resistor, else false
         */
        public static bool IsPullResistorPack(this NCComponent cpt)
        {
            // Packs need more than two pins; two-pin parts go through IsPullResistor instead.
            if (cpt == null || cpt.Pins.Count <= 2)
                return false;

            bool usesPowerOrGround = cpt.Pins.Any((p) => p.Net.IsPowerGround);
            bool usesTerm = cpt.Pins.Any((p) => p.Net.IsTermRef);

            // A pull pack touches power or ground but no termination rail, and an unknown
            // resistance counts as a match.
            if (!usesPowerOrGround || usesTerm)
                return false;

            if (!cpt.Bom.ResistanceValue.HasValue)
                return true;

            return cpt.IsBomWithinPullResistorThreshold();
        }

        public static bool IsBiasTermResistorPack(this NCComponent cpt)
        {
            if (cpt == null || cpt.Pins.Count <= 2)
                return false;

            bool usesTerm = cpt.Pins.Any((p) => p.Net.IsTermRef);
            bool usesPowerOrGround = cpt.Pins.Any((p) => p.Net.IsPowerGround);
            if (!usesTerm || usesPowerOrGround)
                return false;

            if (!cpt.Bom.ResistanceValue.HasValue)
                return true;

            return cpt.IsBomWithinBiasTermResistorThreshold();
        }

        public static bool IsSeriesResistorPack(this NCComponent cpt)
        {
            if (cpt == null || cpt.Pins.Count <= 2)
                return false;

            // Series packs must avoid power, ground and termination rails altogether.
            bool usesPowerOrGround = cpt.Pins.Any((p) => p.Net.IsPowerGround || p.Net.IsTermRef);

            if (usesPowerOrGround)
                return false;

            if (!cpt.Bom.ResistanceValue.HasValue)
                return true;

            return cpt.IsBomWithinSeriesResistorThreshold();
        }

        /*
         * Determines if the given component is detected as a pull resistor.
         * 
         * @param cpt the component to check
         * @return true if the given device is detected as a pull resistor, else false
         */
        public static bool IsPullResistor(this NCComponent cpt)
        {
            if (cpt == null || cpt.Pins.Count != 2)
                return false;

            var pwrOrGndPins = GetPowerOrGroundPins(cpt);

            // Exactly one power or ground pin; a part with both ends on rails is not a pull.
            if (pwrOrGndPins.Count() == 1)
                return !cpt.Bom.ResistanceValue.HasValue ? true : cpt.IsBomWithinPullResistorThreshold();

            return false;
        }

        private static IEnumerable<NCPin> GetPowerOrGroundPins(NCComponent cpt)
        {
            return cpt.Pins.Where(p => p.Net.Category == NetCategory.Ground || p.Net.Category == NetCategory.Power);
        }

        /*
         * Determines if the given component is detected as a series resistor.
         * 
         * @param cpt the component to check
         * @return true if the given device is detected as a series resistor, else false
         */
        public static bool IsSeriesResistor(this NCComponent cpt)
        {
            if (cpt == null || cpt.Pins.Count != 2)
                return false;

            var terminationPins = cpt.Pins.Where(p => p.Net.Category == NetCategory.TerminationRef);
            var pwrOrGndPins = GetPowerOrGroundPins(cpt);

            if (pwrOrGndPins.Count() == 0 && terminationPins.Count() == 0)
            {
                // A differential termination resistor also sits between two signal nets, so it is
                // ruled out before the value checks.
                if (IsDiffTermResistor(cpt))
                    return false;

                if (cpt.Bom.ResistanceValue.HasValue)
                {
                    // Termination resistors can have very low resistance, so look out for these as potential false positives
                    if (cpt.IsBomWithinBiasTermResistorThreshold() && cpt.IsPotentiallyResistorInTerminationPosition())
                        return false;

                    return cpt.IsBomWithinSeriesResistorThreshold();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// True when a non-JTAG net of the part joins two or three pins, all on two-pin components,
        /// which is the shape of a resistor chain at a line end.
        /// </summary>
        public static bool IsPotentiallyResistorInTerminationPosition(this NCComponent cpt)
        {
            if (cpt == null || cpt.Pins.Count != 2)
                return false;

            var nonJtagPins = cpt.Pins.Where(p => !p.Net.IsWriteableDirectlyFromJTAG && !p.Net.IsReadableDirectlyFromJTAG);

            foreach (var nonJtagPin in nonJtagPins)
            {
                NCNet net = nonJtagPin.Net;

                int pinCount = net.AllConnectedPins.Count();
                // The pin count includes this resistor's own pin, so 2 or 3 allows one or two
                // other two-pin parts on the net.
                bool bothPinsMatch = (pinCount == 2 || pinCount == 3)
                    && net.AllConnectedPins.All(cp => cp.Component.Pins.Count == 2);

                if (bothPinsMatch)
                    return true;
            }

            return false;
        }

        /*
         * Determines if the given component is detected as a termination resistor.
         * A termination resistor is connected to a termination voltage rail, but does not connect to either ground or power rail.
         * 
         * @param cpt the component to check
         * @return true if the given device is detected as a termination resistor, else false
         */
        public static bool IsBiasTermResistor(this NCComponent cpt)
        {
            if (cpt == null || cpt.Pins.Count != 2)
                return false;

            var termPins = cpt.Pins.Where(p => p.Net.Category == NetCategory.TerminationRef);
            var pwrOrGndPins = cpt.Pins.Where(p => p.Net.Category == NetCategory.Ground || p.Net.Category == NetCategory.Power);

            if (!pwrOrGndPins.Any() && termPins.Any())
                return !cpt.Bom.ResistanceValue.HasValue ? true : cpt.IsBomWithinBiasTermResistorThreshold();

            return false;
        }

        public static bool IsDiffTermResistor(this NCComponent cpt)
        {
            if (cpt == null || cpt.Pins.Count != 2)
                return false;

            // Both ends must be ordinary signal nets: not power, ground, termination or TAP.
            bool isEligibleForDiffTermResistorUsage = cpt.Pins.All((p) =>
                !p.Net.IsPowerGround && !p.Net.IsTermRef && p.Net.Category != NetCategory.TAP);

            if (!isEligibleForDiffTermResistorUsage)
                return false;

            // true if pin is eligible, has a grouping pin
            bool IsSuitablePin(NCPin j) =>
                j.Bsdl != PinBsdlInfo.Null && (j.ScanCellO != null || j.GroupedPin != null || j.HasCommonControl);

            // this pin is the pin connected into the resistor under test, it's superset is the set of common pins to be
            // tested across to form the diffterm result.
            List<IGrouping<NCComponent, NCPin>> list1 = GetSuitableJtagPinsGroupedByDevice(cpt.Pins[0]);

            List<IGrouping<NCComponent, NCPin>> GetSuitableJtagPinsGroupedByDevice(NCPin compPin)
            {
                return compPin.Net.SuperNet.AllConnectedPins
                   .Where(IsSuitablePin)
                   .GroupBy(p => p.Component.GetOwningMcd() ?? p.Component)
                   .ToList();
            }

            // this pin is the pin connected into the resistor under test, it's superset is the set of common pins to be tested
            // across to form the diffterm result.
            List<IGrouping<NCComponent, NCPin>> groupedConnectedPairs = GetSuitableJtagPinsGroupedByDevice(cpt.Pins[1]);

            // Both ends need suitable JTAG pins; a match then needs pins on the same device (or
            // owning multicore device), one from each side, that form a pair.
            if (list1.Count == 0 || groupedConnectedPairs.Count == 0)
                return false;

            foreach (var group in list1)
            {
                var match = groupedConnectedPairs.Find(g => g.Key == group.Key);
                if (match == null)
                    continue;

                foreach (NCPin pin in group)
                {
                    if (match.Any(p => PinsEligibleForDiffTermResistor(pin, p)))
                        return true;
                }
            }
            return false;
        }

        private static bool PinsEligibleForDiffTermResistor(NCPin p1, NCPin p2)
        {
            // not the same
            // not connected to same virtual net
            if (p1 == p2 || p1.Net.SuperNet == p2.Net.SuperNet)
                return false;

            bool PinsAreGroupedPair()
            {
                return p1.GroupedPin == p2 && p2.GroupedPin == p1;
            }

            bool PinsAreBothOutputOnly()
            {
                return p1.ScanCellO != null && p2.ScanCellO != null && p1.ScanCellI == null && p2.ScanCellI == null;
            }

            bool PinsAreCommonControlled()
            {
                // A null control cell on p1 never matches, even if p2's is also null.
                return p1.ScanCellC != null && p1.ScanCellC == p2.ScanCellC;
            }

            return PinsAreGroupedPair() || PinsAreBothOutputOnly() || PinsAreCommonControlled();
        }

        /*
         * Determines if the given component is detected as low-value resistor. 
         * 
         * @param cpt the component to check
         * @return true if the given device is detected as low-value resistor, else false.
         */
        public static bool IsLowValueResistor(this NCComponent cpt)
        {
            if (cpt == null || cpt.Pins.Count != 2)
                return false;

            return cpt.Bom.ResistanceValue.IsWithinLowValueResistorThreshold;
        }

        /*
         * Determines if the given component is detected as a zero value resistor. 
         * 
         * @param cpt the component to check
         * @return true if the given device is detected as zero value resistor, else false.
         */
        public static bool IsZeroValueResistor(this NCComponent cpt)
        {
            // The null-conditional treats a null pin list as not a two-pin part.
            if (cpt == null || cpt.Pins?.Count != 2)
                return false;

            // Compares against exactly zero; a missing resistance value compares false.
            return cpt.Bom.ResistanceValue == 0m;
        }
        
        public static bool IsUncategorisedPullResistorOnTapNet(this NCComponent cpt)
        {
            bool isPullResistor = IsUncategorisedPullResistorOrResistorPack(cpt);
            if (!isPullResistor)
                return false;

            return cpt.Pins.Any(p => p.Net.Category == NetCategory.TAP);
        }

        public static bool IsUncategorisedPullResistorOnNetWithCompliancePin(this NCComponent cpt)
        {
            bool isPullResistor = IsUncategorisedPullResistorOrResistorPack(cpt);
            if (!isPullResistor)
                return false;

            return cpt.Pins.Any(p => IsOnNetWithCompliancePin(p.Net));
        }

        private static bool IsUncategorisedPullResistorOrResistorPack(NCComponent cpt)
        {
            // Already categorised parts are excluded so they are not flagged again.
            return cpt.ComponentType == NCCompType.Invalid   // if already categorised there is no need to categorise as still the same
                && (IsPullResistor(cpt) || IsPullResistorPack(cpt));
        }

        internal static bool IsOnNetWithCompliancePin(NCNetBase net)
        {
            // Power and ground nets are excluded even if a compliance constant drives them.
            if (net.IsPowerGround)
                return false;
            return net.DirectlyAttachedConstantProviders.Any(cp => cp.ConstantPin.IsComplianceConst);
        }

        public static bool IsBomWithinSeriesResistorThreshold(this NCComponent cpt)
        {
            return cpt.Bom.ResistanceValue.IsWithinSeriesResistorThreshold;
        }

        public static bool IsBomWithinPullResistorThreshold(this NCComponent cpt)
        {
            return cpt.Bom.ResistanceValue.IsWithinPullResistorThreshold;
        }

        public static bool IsBomWithinBiasTermResistorThreshold(this NCComponent cpt)
        {
            return cpt.Bom.ResistanceValue.IsWithinBiasTermResistorThreshold;
        }

        public static RangeComparison CompareToPullResistorThreshold(this NCComponent cpt)
        {
            return cpt.Bom.ResistanceValue.CompareToPullResistorThreshold();
        }

        public static RangeComparison CompareToBiasTermResistorThreshold(this NCComponent cpt)
        {
            return cpt.Bom.ResistanceValue.CompareToBiasTermResistorThreshold();
        }
    }
}
