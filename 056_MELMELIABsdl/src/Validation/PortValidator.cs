/*
 * Runs per-port checks over every entry in Data.Ports. It covers pins assigned as open or tied,
 * differential pairs whose members are not both connected, linkage types that do not fit the
 * declared 1149.1 edition, ports nothing uses, inout ports lacking an input or output cell, and AC
 * ports not marked as such. Most checks run only in strict mode, but the TAP restrictions on
 * unconnected pins always apply. It reads the GroupedPort and IsGroupedMinus links set when pairs
 * are joined, plus each port's Usage flags and cell assignments.
 */
namespace MELMELIA.Bsdl.Validation
{
    using System.Linq;
    using MELMELIA.Bsdl.Parser;
    using MELMELIA.Collections;
    using MELMELIA.Common;
    using MELMELIA.NetClasses;

    internal class PortValidator : ValidationStep
    {
        public PortValidator(State state)
            : base(state)
        {
        }

        public override void Validate()
        {
            foreach (var port in Data.Ports)
            {
                if (port.Pin.IsUnconnected)
                    ValidateUnconnectedPort(port);

                // Only a pair member whose own pin is not a real Pin is examined, and each such
                // member of a pair is visited separately.
                if (Strict && port.GroupedPort != null)
                {
                    if (port.Pin.Type != PinDescType.Pin)
                        ValidateUnconnectedGroupedPort(port);
                }

                if (Strict && port.Spec.Type.IsLinkage())
                    ValidateLinkagePort(port);

                if (Strict && IsPortUnused(port))
                {
                    Errors.AddWarning(port.Spec.LineNo, $"Port {port} is unused.", null);
                }

                if (Strict && port.Spec.Type == PinType.InOut)
                    ValidateInOutPort(port);

                if (Strict && port.HasAcOutputCell())
                {
                    AssertACPortHasPinBehaviourSpecified(port);
                }
            }
        }

        private void ValidateUnconnectedPort(Port port)
        {
            if (Strict)
            {
                // A tied pin is accepted only for the port types listed in IsValidTiedPortType,
                // so, for example, a tied-off InOut port is an error.
                if (port.Pin.IsTied && !IsValidTiedPortType(port.Spec.Type))
                    Errors.AddError(
                        $"A pin assigned as {port.Pin} cannot be associated with a port of type {port.Spec.Type.GetOutputFormat()}.",
                        "1149.1-2013 B.8.7.1j");
            }

            // TAP checks run even outside strict mode. TDO may be unconnected as long as it is not
            // tied to 0, while any other TAP signal with an unconnected pin is an error.
            if (Data.TapPorts.IsTapPort(port.Id, out NCPinType type))
            {
                if (type == NCPinType.TDO || type == NCPinType.TDO_dot7)
                {
                    if (port.Pin.Type == PinDescType.Tie0)
                    {
                        Errors.AddError(
                            $"The {type} port {port.Id} cannot be assigned as {port.Pin}.",
                            $"1149.1-2013 B.8.7.1m");
                    }
                }
                else
                {
                    Errors.AddError(
                        $"The {type} port {port.Id} cannot be assigned as {port.Pin}.",
                        $"1149.1-2013 B.8.7.1l");
                }
            }

            if (Strict && (port.Usage & PortUsage.Compliance) != 0)
            {
                DriveValue compliance = Data.Compliance.GetValue(port.Id);

                if (!IsValidComplianceCombination(compliance, port.Pin.Type))
                {
                    Errors.AddError(
                        $"The compliance port {port.Id} cannot be assigned as {port.Pin}.",
                        "1149.1-2013 B.8.7.1n");
                }
            }
        }

        private bool IsValidTiedPortType(PinType type)
        {
            switch (type)
            {
                case PinType.In:
                case PinType.LinkageIn:
                case PinType.Power0:
                case PinType.PowerPos:
                case PinType.VrefIn:
                    return true;
            }

            return false;
        }

        // See 1149.1-2013 B.8.7.1n
        private bool IsValidComplianceCombination(DriveValue compliance, PinDescType pinType)
        {
            // Compliance value 0 needs Tie0 and value 1 needs Tie1. Z allows any assignment, and
            // any other drive value is rejected.
            switch (compliance)
            {
                case DriveValue.Zero:
                    return pinType == PinDescType.Tie0;
                case DriveValue.One:
                    return pinType == PinDescType.Tie1;
                case DriveValue.Z:
                    return true;
            }

            return false;
        }

        private void ValidateUnconnectedGroupedPort(Port port)
        {
            // The plus and minus pins are resolved through the pair link, whichever member was
            // passed in, so both visits to a pair see the same two pins.
            PinDesc plusPin = port.IsGroupedMinus ? port.GroupedPort!.Pin : port.Pin;
            PinDesc minusPin = port.IsGroupedMinus ? port.Pin : port.GroupedPort!.Pin;

            bool IsUsageValid()
            {
                PinDescType plusType = plusPin.Type;
                PinDescType minusType = minusPin.Type;

                // Only both-open or opposite ties form a valid pair; for example, plus Tie0 with
                // minus Tie1 passes, while both Tie0 fails.
                switch (plusType)
                {
                    case PinDescType.Open when minusType == PinDescType.Open:
                    case PinDescType.Tie0 when minusType == PinDescType.Tie1:
                    case PinDescType.Tie1 when minusType == PinDescType.Tie0:
                        return true;
                }

                return false;
            }

            // The caller never passes a port whose own pin is a real Pin. So this branch can fire
            // only for the minus member with a connected plus partner, and the next branch only
            // for the plus member.
            if (plusPin.Type == PinDescType.Pin)
            {
                Errors.AddError(
                    $"The grouped port {port.Id} has an associated port {port.GroupedPort!.Id} assigned as {minusPin}.",
                    "1149.1-2013 B.8.7.1l");

                return;
            }

            if (minusPin.Type == PinDescType.Pin)
            {
                Errors.AddError(
                   $"The grouped port {port.Id} is assigned as {plusPin}, but its associated port {port.GroupedPort!.Id} is connected to a pin.",
                   "1149.1-2013 B.8.7.1l");

                return;
            }

            // The combination is judged only from the plus side, so an invalid pair is reported
            // once rather than once per member.
            if (!port.IsGroupedMinus && !IsUsageValid())
            {
                Errors.AddError(
                   $"The grouped port {port.Id} is assigned as {plusPin}, but its associated port {port.GroupedPort!.Id} is assigned as {minusPin}.",
                   "1149.1-2013 B.8.7.1l");
            }
        }

        private void ValidateLinkagePort(Port port)
        {
            // From 2013 on, the plain linkage type is flagged; before 2013, the types for which
            // Is2013PinType holds are flagged instead.
            if (Data.Spec.Is2013OrLater())
            {
                if (port.Spec.Type == PinType.Linkage)
                {
                    Errors.AddWarning(
                        $"Port {port} is of type linkage which is not supported in this version of the 1149.1 specification.",
                        "1149.1-2013 B.8.3.2");
                }
            }
            else
            {
                if (port.Spec.Type.Is2013PinType())
                {
                    Errors.AddWarning(
                        $"Port {port} is of type {port.Spec.Type.GetOutputFormat()} which is not supported in this version of the 1149.1 specification.",
                        "1149.1-2013 B.8.3.2");
                }
            }
        }

        private static bool IsPortUnused(Port port)
        {
            if (port.Spec.Type.IsLinkage())
                return false;

            if (port.Usage == PortUsage.None)
                return true;

            // A port flagged only as Boundary is unused when it has none of these four cells and
            // no observe cell with a Controlr or ObserverExternalDual function; any other flag
            // combination counts as used.
            if (port.Usage == PortUsage.Boundary)
            {
                if (port.InputCell == null
                    && port.OutputCell == null
                    && port.ACSelectCell == null
                    && port.SelectedACInputCell == null)
                {
                    return !port.ObserveCells.Any(
                        c => c.Function == NCCellFunction.Controlr
                             || c.Function == NCCellFunction.ObserverExternalDual);
                }
            }

            return false;
        }
        
        private void ValidateInOutPort(Port port)
        {
            // An input cell always counts. Before 2013 the first observe cell may stand in for it;
            // from 2013 on it may not.
            CellEntry? GetInputOrObserveOnlyCell()
            {
                if (port.InputCell != null)
                    return port.InputCell;

                if (!Data.Spec.Is2013OrLater())
                    return port.ObserveCells.FirstOrDefault();

                return null;
            }

            // With neither kind of cell, a warning is raised only when an output cell exists, so a
            // port with no cells passes. The second branch requires an actual InputCell.
            if (GetInputOrObserveOnlyCell() == null)
            {
                if (port.OutputCell is { })
                {
                    Errors.AddWarning(
                        port.OutputCell!.LineNo,
                        $"Port {port} of type {port.Spec.Type.GetOutputFormat()} should have an input cell assigned as well as an output cell.",
                        "1149.1-2001 B.8.14.4u");
                }
            }
            else if (port.InputCell != null && port.OutputCell == null)
            {
                Errors.AddWarning(
                    port.InputCell!.LineNo,
                    $"Port {port} of type {port.Spec.Type.GetOutputFormat()} should have an output cell assigned as well as an input cell.",
                    "1149.1-2001 B.8.14.4u");
            }
        }

        private void AssertACPortHasPinBehaviourSpecified(Port port)
        {
            // Any port with an AC output cell that lacks IsACCell is warned about at its
            // declaration line.
            if (!port.IsACCell)
            {
                Errors.AddWarning(
                    port.Spec.LineNo,
                    $"Port {port} has an 1149.6 cell assigned to it but is not listed in the AIO_PIN_BEHAVIOR attribute.",
                    null);
            }
        }
    }
}
