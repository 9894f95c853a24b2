/*
 * Checks each port named in the compliance attribute against the port list, in strict mode only.
 * Each port it finds gets the Compliance usage flag, which Dot6Validator later tests, and it warns
 * when a port is missing or is not an 'in' port.
 */
namespace MELMELIA.Bsdl.Validation
{
    using Parser;

    internal class ComplianceValidator : ValidationStep
    {
        public ComplianceValidator(State state) : base(state) {}

        public override void Validate()
        {
            if (Data.Compliance.Ports != null && Strict)
            {
                foreach (var portRef in Data.Compliance.Ports)
                {
                    ValidateCompliancePort(portRef);
                }
            }
        }

        private void ValidateCompliancePort(PortRef portRef)
        {
            // A null lookup result means the port is missing, so the warning is raised and no flag
            // is set.
            var port = Data.Ports[portRef.Id];

            if (port == null)
            {
                Errors.AddWarning(portRef.LineNo, $"Compliance port {portRef} not found in the port list.",
                    "1149.1-2001 B.8.10.3d");
                return;
            }

            // The flag is OR-ed in, so any usage bits already on the port are kept.
            port.Usage |= PortUsage.Compliance;
            AssertPortIsInput(portRef, port);
        }

        private void AssertPortIsInput(PortRef portRef, Port port)
        {
            if (port.Spec.Type != PinType.In)
            {
                Errors.AddWarning(portRef.LineNo,
                    $"Compliance port {portRef} should be an 'in' port in the port list.", "1149.1-2001 B.8.10.3d");
            }
        }
    }
}
