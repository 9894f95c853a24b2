using System.Collections.Generic;
using System.Linq;
using MELMELIA.Errors;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    public partial class ChainCheck
    {
        /// <summary>
        /// Follows one chain from its TDI connector pin: the net it drives must reach the TDI pin
        /// of one JTAG device, whose TDO net reaches the next device, and so on until the net
        /// reaches the chain's TDO connector pin. The devices found are the chain order; every
        /// net on the way is classified as a TAP net.
        /// </summary>
        private bool CheckSingleChain(ChainDescriptionPin tdi, ChainDescriptionPin tdo, int chainIndex)
        {
            if (tdi == null && tdo == null)
            {
                return true;
            }
            if (tdi == null)
            {
                AddPinError(ErrorCategory.NoTdiConnection, $"Chain {chainIndex + 1} has a TDO pin {tdo.Pin.ToLink()} but no TDI pin.", tdo);
                return false;
            }
            if (tdo == null)
            {
                AddPinError(ErrorCategory.NoTdoConnection, $"Chain {chainIndex + 1} has a TDI pin {tdi.Pin.ToLink()} but no TDO pin.", tdi);
                return false;
            }
            // Pins that did not resolve are reported by the chain description's own pin checks.
            if (!tdi.Resolved || !tdo.Resolved || tdi.Pin.NCPin == null || tdo.Pin.NCPin == null)
            {
                return false;
            }

            var order = TapChainOrder[chainIndex];
            var visited = new HashSet<NCComponent>();
            NCPin endPin = tdo.Pin.NCPin;
            NCPin drivingPin = tdi.Pin.NCPin;

            while (true)
            {
                NCNetBase net = drivingPin.Net;
                if (net == null)
                {
                    AddPinError(ErrorCategory.NoTdiConnection, $"Pin {drivingPin.ToLink()} of chain {chainIndex + 1} is not on a net.", tdi);
                    return false;
                }
                ClassifyTapNet(net);

                var connectedPins = net.AllConnectedPins.ToList();
                if (connectedPins.Contains(endPin))
                {
                    return true;
                }

                var nextTdiPins = connectedPins
                    .Where(p => p != drivingPin && p.Component != null && p.Component.IsJtagComponent
                                && p.Component.TapPin[NCPinType.Tdi] == p)
                    .ToList();
                if (nextTdiPins.Count == 0)
                {
                    AddPinError(ErrorCategory.NoTdoConnection,
                        $"Chain {chainIndex + 1} is broken: net {net.ToLink()} reaches neither the TDI pin of a JTAG device nor the TDO pin {tdo.Pin.ToLink()}.", tdo);
                    return false;
                }
                if (nextTdiPins.Count > 1)
                {
                    AddPinError(ErrorCategory.NoTdiConnection,
                        $"Chain {chainIndex + 1}: net {net.ToLink()} drives the TDI pins of more than one JTAG device ({string.Join(", ", nextTdiPins.Select(p => p.Component.DisplayName))}).", tdi);
                    return false;
                }

                NCComponent device = nextTdiPins[0].Component;
                if (!visited.Add(device))
                {
                    AddPinError(ErrorCategory.NoTdoConnection, $"Chain {chainIndex + 1} loops back to device {device.ToLink()}.", tdi);
                    return false;
                }
                order.Add(device);
                ChainOrder.Add(device);

                drivingPin = device.TapPin[NCPinType.Tdo];
                if (drivingPin == null)
                {
                    AddPinError(ErrorCategory.NoTdoConnection, $"JTAG device {device.ToLink()} in chain {chainIndex + 1} has no TDO pin.", tdi);
                    return false;
                }
            }
        }

        private void ClassifyTapNet(NCNetBase net)
        {
            if (net is NCNet ncnet && !m_tapNets.Contains(ncnet) && !ncnet.IsPowerGround)
            {
                ncnet.Category = NetCategory.TAP;
                m_tapNets.Add(ncnet);
            }
        }
    }
}
