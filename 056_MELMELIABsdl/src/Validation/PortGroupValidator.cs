/*
 * Resolves each declared differential port pair to its two port objects, marks both as grouped,
 * and links each to the other. It also reports a pair that names a missing port, pairs a port with
 * itself, or (in strict mode) mixes port types. Validate walks Data.GroupedPorts and hands each
 * pair to ValidatePortGroup, which looks up both members before any check runs. The GroupedPort
 * links and the IsGroupedMinus flag written here are what PortValidator later reads to tell the
 * plus side from the minus side.
 */
namespace MELMELIA.Bsdl.Validation
{
    using MELMELIA.Bsdl.Parser;

    internal class PortGroupValidator : ValidationStep
    {
        public PortGroupValidator(State state)
            : base(state)
        {
        }

        public override void Validate()
        {
            foreach (var p in Data.GroupedPorts)
                ValidatePortGroup(p);
        }

        private void ValidatePortGroup(PortGroup group)
        {
            // Both lookups run before the null test, so a found member is flagged as grouped even
            // when its partner is missing and the pair is otherwise skipped.
            var portPlus = FindPortGroupMember(group.PortPlus);
            var portMinus = FindPortGroupMember(group.PortMinus);

            if (portPlus is { } && portMinus is { })
            {
                // A self-pairing is reported and left unlinked, since linking it would make the
                // port its own partner.
                if (AssertPortNotGroupedWithItself(portPlus, portMinus, group))
                    JoinPorts(portPlus, portMinus);

                if (Strict)
                    AssertPortsHaveMatchingType(portPlus, portMinus, group);
            }
        }

        private Port? FindPortGroupMember(PortRef portRef)
        {
            var port = Data.Ports[portRef.Id];

            if (port == null)
            {
                Errors.AddWarning(
                    portRef.LineNo,
                    $"Grouped port {portRef} not found in the port list.",
                    "1149.1-2001 B.8.8.3a");
            }
            else
            {
                port.Usage |= PortUsage.Grouped;
            }

            return port;
        }

        private static void JoinPorts(Port portPlus, Port portMinus)
        {
            portMinus.IsGroupedMinus = true;

            portPlus.GroupedPort = portMinus;
            portMinus.GroupedPort = portPlus;
        }

        private bool AssertPortNotGroupedWithItself(Port portPlus, Port portMinus, PortGroup group)
        {
            // Two distinct port objects still count as the same port when the plus side is
            // assigned to a real Pin and both members resolve to that same pin.
            if (portPlus.Equals(portMinus)
                || portPlus.Pin.Type == PinDescType.Pin && portPlus.Pin == portMinus.Pin)
            {
                Errors.AddError(
                    group.PortPlus.LineNo,
                    "Cannot group a port with itself.",
                    "1149.1-2001 B.8.8.3");

                return false;
            }

            return true;
        }

        private void AssertPortsHaveMatchingType(Port portPlus, Port portMinus, PortGroup group)
        {
            if (portPlus.Spec.Type != portMinus.Spec.Type)
            {
                Errors.AddWarning(
                    group.PortPlus.LineNo,
                    $"Grouped ports {group.PortPlus} and {group.PortMinus} have different types.",
                    "1149.1-2001 B.8.8.3e");
            }
        }
    }
}
