/*
 * Checks the scan-port (TAP) assignments against the port list, then marks each assigned, existing
 * port as a scan port. For 1149.1 files TDI, TDO, TMS and TCK are required. For 1149.7 files the
 * required and forbidden pins depend on the TAP class, and a standard pin and its compact
 * counterpart that are both assigned must name the same port. Each required pin must be assigned
 * and found in the port list; in strict mode a wrong direction is a warning. Duplicate assignments
 * are checked last, and only when no required pin was unassigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Collections;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Validation
{
    class TapPortValidator : ValidationStep
    {
        /// <summary>
        /// Set when a required TAP pin has no assignment at all; read after the checks to suppress
        /// the duplicate-assignment report.
        /// </summary>
        private bool m_tapPinsMissing;

        public TapPortValidator(State state) : base(state)
        {
        }

        public override void Validate()
        {
            if (Data.Dot7) {
                CheckDot7TapPorts();
            } else {
                CheckDot1TapPorts();
            }

            // Usage is marked even when the checks above failed, for each assigned port found in
            // the port list.
            SetTapPortUsage();

            if (!m_tapPinsMissing) { // Don't report this if the only problem is one or more missing TAP ports.
                CheckTapPortsAssignedOnce();
            }
        }

        private void CheckDot1TapPorts()
        {
            CheckTapPortIsPresent(NCPinType.TDI, NCPinType.In);
            CheckTapPortIsPresent(NCPinType.TDO, NCPinType.Out);
            CheckTapPortIsPresent(NCPinType.TMS, NCPinType.In);
            CheckTapPortIsPresent(NCPinType.TCK, NCPinType.In);

            // TRST is optional, so it is checked only when assigned and only in strict mode.
            if (Strict && Data.TapPorts.Contains(NCPinType.TRST)) {
                CheckTapPortIsPresent(NCPinType.TRST, NCPinType.In);
            }
        }

        private void CheckDot7TapPorts()
        {
            // A TapClass value not listed in this switch adds no presence or absence checks.
            switch (Data.TapClass) {
                case Dot7Class.T0:
                case Dot7Class.T1:
                case Dot7Class.T2:
                    CheckTapPortIsPresent(NCPinType.TDI, NCPinType.In);
                    CheckTapPortIsPresent(NCPinType.TDO, NCPinType.Out);
                    CheckTapPortIsPresent(NCPinType.TMS, NCPinType.In);
                    CheckTapPortIsPresent(NCPinType.TCK, NCPinType.In);
                    CheckTapPortIsAbsent(NCPinType.TDIC);
                    CheckTapPortIsAbsent(NCPinType.TDOC);
                    CheckTapPortIsAbsent(NCPinType.TMSC);
                    CheckTapPortIsAbsent(NCPinType.TCKC);
                    break;
                case Dot7Class.T3:
                    CheckTapPortIsPresent(NCPinType.TDI, NCPinType.In);
                    CheckTapPortIsPresent(NCPinType.TDO, NCPinType.Out);
                    CheckTapPortIsPresent(NCPinType.TMS, NCPinType.In);
                    CheckTapPortIsPresent(NCPinType.TCK, NCPinType.In);
                    CheckTapPortIsPresent(NCPinType.TDIC, NCPinType.In);
                    CheckTapPortIsPresent(NCPinType.TDOC, NCPinType.Out);
                    CheckTapPortIsAbsent(NCPinType.TMSC);
                    CheckTapPortIsAbsent(NCPinType.TCKC);
                    break;
                // The narrow classes forbid TDI, TDO, TDIC and TDOC, and need TMS and TMSC as
                // inout ports.
                case Dot7Class.T4N:
                case Dot7Class.T5N:
                    CheckTapPortIsAbsent(NCPinType.TDI);
                    CheckTapPortIsAbsent(NCPinType.TDO);
                    CheckTapPortIsPresent(NCPinType.TMS, NCPinType.InOut);
                    CheckTapPortIsPresent(NCPinType.TCK, NCPinType.In);
                    CheckTapPortIsAbsent(NCPinType.TDIC);
                    CheckTapPortIsAbsent(NCPinType.TDOC);
                    CheckTapPortIsPresent(NCPinType.TMSC, NCPinType.InOut);
                    CheckTapPortIsPresent(NCPinType.TCKC, NCPinType.In);
                    break;
                // The wide classes need all eight pins, and each pin except TCK and TCKC must be
                // inout.
                case Dot7Class.T4W:
                case Dot7Class.T5W:
                    CheckTapPortIsPresent(NCPinType.TDI, NCPinType.InOut);
                    CheckTapPortIsPresent(NCPinType.TDO, NCPinType.InOut);
                    CheckTapPortIsPresent(NCPinType.TMS, NCPinType.InOut);
                    CheckTapPortIsPresent(NCPinType.TCK, NCPinType.In);
                    CheckTapPortIsPresent(NCPinType.TDIC, NCPinType.InOut);
                    CheckTapPortIsPresent(NCPinType.TDOC, NCPinType.InOut);
                    CheckTapPortIsPresent(NCPinType.TMSC, NCPinType.InOut);
                    CheckTapPortIsPresent(NCPinType.TCKC, NCPinType.In);
                    break;
            }

            // TRST and TSDS are optional here and are checked only when assigned, in strict mode.
            if (Strict && Data.TapPorts.Contains(NCPinType.TRST)) {
                CheckTapPortIsPresent(NCPinType.TRST, NCPinType.In);
            }
            if (Strict && Data.TapPorts.Contains(NCPinType.TSDS)) {
                CheckTapPortIsPresent(NCPinType.TSDS, NCPinType.In);
            }

            // A pin assigned in both its standard and compact form must name the same port; TMS on
            // port A with TMSC on port B is an error.
            CheckPairedTapPorts(NCPinType.TDI, NCPinType.TDIC);
            CheckPairedTapPorts(NCPinType.TDO, NCPinType.TDOC);
            CheckPairedTapPorts(NCPinType.TMS, NCPinType.TMSC);
            CheckPairedTapPorts(NCPinType.TCK, NCPinType.TCKC);
        }

        private void CheckTapPortIsPresent(NCPinType type, NCPinType expectedType)
        {
            bool isDot7 = type.IsDot7();

            if (!Data.TapPorts.TryGetPort(type, out PortRef portRef)) {
                // The reference comes from the standard the pin belongs to, so compact pins cite
                // 1149.7 and standard pins cite 1149.1.
                string errorCode = isDot7 ? "1149.7-2009 30.10.5.3.2" : "1149.1-2001 B.8.9.1";
                Errors.AddError($"No {type} port defined.", errorCode);
                // Only an unassigned pin sets the flag; a pin that names a port absent from the
                // port list still allows the duplicate check.
                m_tapPinsMissing = true;
                return;
            }

            Port port = Data.Ports[portRef.Id];
            if (port == null) {
                string errorCode = isDot7 ? "1149.7-2009 30.10.5.3.2d" : "1149.1-2001 B.8.9.3a";
                Errors.AddError(portRef.LineNo, $"{type} port {portRef} not found in the port list.", errorCode);
                return;
            }

            // A wrong direction is only a warning, and it is raised only in strict mode.
            if (Strict && port.Spec.Type.ToNCPinType() != expectedType) {
                string errorCode = isDot7 ? "1149.7-2009 30.10.5.3.2d" : "1149.1-2001 B.8.9.3a";
                Errors.AddWarning(portRef.LineNo, $"{type} port {portRef} must be an '{expectedType.ToString().ToLowerInvariant()}' port.", errorCode);
            }
        }

        private void CheckTapPortIsAbsent(NCPinType type)
        {
            // Forbidden pins are reported only in strict mode.
            if (Strict && Data.TapPorts.TryGetPort(type, out PortRef portRef)) {
                Errors.AddError(portRef.LineNo, $"{type} pin should not be specified in scan port TAP class {Data.TapClass}", "1149.7-2009 30.10.5.3.2");
            }
        }

        private void CheckPairedTapPorts(NCPinType dot1Type, NCPinType dot7Type)
        {
            PortRef dot1PortRef = Data.TapPorts[dot1Type];
            PortRef dot7PortRef = Data.TapPorts[dot7Type];

            // If either pin is unassigned there is nothing to compare; presence is handled by the
            // class checks.
            if (dot1PortRef == null || dot7PortRef == null) return;

            if (!dot1PortRef.Equals(dot7PortRef)) {
                Errors.AddError(dot7PortRef.LineNo, $"{dot7Type} port should be the same as the {dot1Type} port", "1149.7-2009 30.10.5.3.2f");
            }
        }

        private void SetTapPortUsage()
        {
            foreach ((NCPinType _, PortRef portRef) in Data.TapPorts) {
                Port port = Data.Ports[portRef.Id];
                if (port != null) {
                    port.Usage |= PortUsage.ScanPort;
                }
            }
        }

        private void CheckTapPortsAssignedOnce()
        {
            string errorCode = Data.Dot7 ? "1149.7-2009 30.10.5.3.2f" : "1149.1-2001 B.8.9.3c";
            // Compact pins other than TSDS are left out, because they are expected to repeat a
            // standard pin's port. Among the remaining pins, references sharing a port Id are
            // reported, so TMS and TCK both on port P gives an error at P.
            IEnumerable<PortRef> duplicatedPorts = Data.TapPorts
                .Where(p => !p.type.IsDot7() || p.type == NCPinType.TSDS)
                .Select(p => p.portRef)
                .Duplicates(portRef => portRef.Id);

            foreach (PortRef portRef in duplicatedPorts) {
                Errors.AddError(portRef.LineNo, $"Port {portRef.Id} assigned twice as a scan port.", errorCode);
            }
        }
    }
}
