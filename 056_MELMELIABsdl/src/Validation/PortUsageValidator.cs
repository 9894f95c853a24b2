/*
 * Cross-checks, in strict mode only, that no port is claimed by conflicting roles among scan (TAP)
 * port, grouped pair member, compliance port and boundary register port. The roles are read from
 * the PortUsage bit flags on each Port, so the steps that set those flags must already have run.
 * Every finding here is a warning, never an error. Port references whose name is absent from
 * Data.Ports are skipped without comment.
 */
namespace MELMELIA.Bsdl.Validation
{
    using MELMELIA.Collections;
    using MELMELIA.Bsdl.Parser;
    using MELMELIA.NetClasses;

    internal class PortUsageValidator : ValidationStep
    {
        public PortUsageValidator(State state)
            : base(state)
        {
        }

        public override void Validate()
        {
            if (Strict)
            {
                CheckScanPortUsage();
                CheckPortGroupUsage();
                CheckComplianceUsage();
            }
        }

        private void CheckScanPortUsage()
        {
            // Each TAP entry pairs the signal kind with the port reference; the kind only selects
            // which standard section the warning cites.
            foreach ((NCPinType type, PortRef portRef) in Data.TapPorts)
            {
                var port = Data.Ports[portRef.Id];
                if (port != null)
                {
                    if (IsPortInBoundaryRegister(port))
                    {
                        // 1149.7 TAP signals cite the 1149.7 clause; all others cite the 1149.1
                        // one.
                        string section = type.IsDot7()
                            ? "1149.7-2009 30.10.5.3.2e"
                            : "1149.1-2001 B.8.9.3b";

                        Errors.AddWarning(
                            portRef.LineNo,
                            $"Scan port {port} is already assigned as a boundary register port.",
                            section);
                    }
                }
            }
        }

        private void CheckPortGroupUsage()
        {
            // Neither member of a pair may be a scan port. Beyond that, the plus member must be in
            // the boundary register, while the minus member may appear there only through
            // observe-only cells.
            foreach (PortGroup group in Data.GroupedPorts)
            {
                var portPlus = Data.Ports[group.PortPlus.Id];
                var portMinus = Data.Ports[group.PortMinus.Id];

                if (portPlus != null)
                {
                    AssertPortNotAssignedAsScanPort(portPlus, group.PortPlus);
                    AssertPlusPortIsInBoundaryRegister(portPlus, group.PortPlus);
                }

                if (portMinus != null)
                {
                    AssertPortNotAssignedAsScanPort(portMinus, group.PortMinus);
                    AssertMinusPortIsNotInBoundaryRegister(portMinus, group.PortMinus);
                }
            }
        }

        private void AssertPortNotAssignedAsScanPort(Port port, PortRef portRef)
        {
            if (IsScanPort(port))
            {
                Errors.AddWarning(
                    portRef.LineNo,
                    $"Grouped port {portRef} is already assigned as a scan port.",
                    "1149.1-2001 B.8.9.3e");
            }
        }

        private void AssertPlusPortIsInBoundaryRegister(Port port, PortRef portRef)
        {
            if (!IsPortInBoundaryRegister(port))
            {
                Errors.AddWarning(
                    portRef.LineNo,
                    $"The positive pin of the grouped port {portRef} should appear in the boundary register.",
                    "1149.1-2001 B.8.9.3c");
            }
        }

        private void AssertMinusPortIsNotInBoundaryRegister(Port portMinus, PortRef portRef)
        {
            // ObserveCells is not consulted, so a minus port whose only boundary cells are observe
            // cells passes. Any input, output, control or AC cell on it triggers the warning.
            bool IsAttachedToNonObserveOnlyCell()
                => portMinus.ACSelectCell != null
                   || portMinus.ControlCell != null
                   || portMinus.InputCell != null
                   || portMinus.OutputCell != null
                   || portMinus.SelectedACInputCell != null;

            if (IsPortInBoundaryRegister(portMinus) && IsAttachedToNonObserveOnlyCell())
            {
                Errors.AddWarning(
                    portRef.LineNo,
                    $"The negative pin of the grouped port {portRef} may only be attached to an OBSERVE_ONLY cell.",
                    "1149.1-2001 B.8.9.3d");
            }
        }

        private void CheckComplianceUsage()
        {
            // Without a compliance port list there is nothing to check, and the loop below would
            // have nothing to iterate.
            if (Data.Compliance.Ports == null)
                return;

            foreach (PortRef portRef in Data.Compliance.Ports)
            {
                var port = Data.Ports[portRef.Id];

                if (port != null)
                {
                    // The three checks are independent, so a single compliance port that is also a
                    // scan, grouped and boundary port produces three warnings.
                    if (IsScanPort(port))
                    {
                        Errors.AddWarning(
                            portRef.LineNo,
                            $"Compliance port {portRef} is already assigned as a scan port.",
                            "1149.1-2001 B.8.10.3c");
                    }

                    if (IsGroupedPort(port))
                    {
                        Errors.AddWarning(
                            portRef.LineNo,
                            $"Compliance port {portRef} is already assigned as a grouped port.",
                            "1149.1-2001 B.8.10.3g");
                    }

                    if (IsPortInBoundaryRegister(port))
                    {
                        Errors.AddWarning(
                            portRef.LineNo,
                            $"Compliance port {portRef} is already assigned as a boundary register port.",
                            "1149.1-2001 B.8.10.3e");
                    }
                }
            }
        }

        /// <summary>
        /// These helpers test a flag rather than compare for equality, because a port can carry
        /// several usage bits at once; for example, Boundary together with Grouped still counts as
        /// a boundary port.
        /// </summary>
        private static bool IsScanPort(Port port)
            => (port.Usage & PortUsage.ScanPort) != 0;

        private static bool IsGroupedPort(Port port)
            => (port.Usage & PortUsage.Grouped) != 0;

        private static bool IsPortInBoundaryRegister(Port port)
            => (port.Usage & PortUsage.Boundary) != 0;
    }
}
