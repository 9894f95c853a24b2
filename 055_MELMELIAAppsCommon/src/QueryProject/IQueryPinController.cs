/*
 * Queries the pins in the circuit and on external hardware. It covers display and port names,
 * connected pins and the owning net, JTAG and TAP roles, constant and compliance values, explorer
 * warnings, and conversion between descriptors, PinRef and strings.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
    public interface IQueryPinController
    {
        IEnumerable<PinDescriptor> GetPinsInCircuit();
        IEnumerable<PinDescriptor> GetPinsOnExternalHardware();
        bool PinExistsInCircuit(PinDescriptor pin);
        string DisplayName(PinDescriptor pin);
        /// <summary>
        /// The two flags choose whether PDD pins, non-PDD pins, or both are included among the
        /// connected pins.
        /// </summary>
        IEnumerable<PinDescriptor> GetConnectedPins(PinDescriptor descriptor, bool includePdd, bool includeNonPdd);
        NetDescriptor GetNet(PinDescriptor desc);
        bool IsTapPin(PinDescriptor desc, NCPinType usage);
        bool IsJtagPin(PinDescriptor desc);
        bool IsInsideMcd(PinDescriptor desc);
        bool IsViewable(PinDescriptor desc); // NB doesn't mean the device is Viewable via Analyser
        DriveValue GetConstantValue(PinDescriptor desc, IConstantProviderStore store = null); // Expensive so specifying a constant provider store makes sense to avoid recalculating
        /// <summary>
        /// Takes the same optional store as GetConstantValue, so one store can serve all three
        /// constant-value calls for a pin.
        /// </summary>
        bool ConflictingConstantValues(PinDescriptor desc, IConstantProviderStore store = null);
        string GetConstantValueDescription(PinDescriptor desc, IConstantProviderStore store = null);
        string GetComplianceValueDescription(PinDescriptor desc);
        string GetGroupedPinDisplayName(PinDescriptor desc);
        string GetPortName(PinDescriptor desc);
        PinDescriptor GetTdoPin(PinDescriptor tdiPin);
        List<string> GetExplorerWarnings(PinDescriptor desc);
        string GetDot6Info(PinDescriptor desc);
        PinRef ToPinRef(PinDescriptor net);
        PinDescriptor ToPinDescriptor(string pin);
    }
}
