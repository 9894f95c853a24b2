using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Errors;
using MELMELIA.Common;

using MELMELIA.PinMap;
using MELMELIA.NetClasses;
using System.Runtime.CompilerServices;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A class for chain checking against pin mapping with XJLink connections.
    /// </summary>
    public class XJLinkConnectorCheck : ChainCheckBase
    {
        private const string XJLinkConnectionName = "XJLINK.PINS";        

        /// <summary>
        /// Controller for XJLink connections
        /// </summary>
        private XJLinkConnectionController m_xjlinkCnxnController;

        /// <summary>
        /// Get/create the XJLink connection controller
        /// </summary>
        private XJLinkConnectionController XJLinkCnxnController
        {
            get
            {
                // Stays null while the chain has no project, so callers below would fail on it in
                // that case.
                if (m_xjlinkCnxnController == null && m_chain.Project != null)
                {
                    m_xjlinkCnxnController = new XJLinkConnectionController(m_chain.Project.NCCircuit);
                }

                return m_xjlinkCnxnController;
            }
        }       

        public XJLinkConnectorCheck(ChainDescription chain)
            : base(chain)
        {
        }       

        public override bool Check()
        {
            // Errors from an earlier run are cleared first so that each call reports only its own
            // findings.
            ClearAllErrorsAndWarnings();

            bool passed = true;

            // remove the XJLink board if no connections to XJLink have been made
            RemoveBoardIfNoConnections();

            // A wrong pin mapping type stops the check at once; the other checks need an XJLink2
            // mapping.
            if (!CheckPinMappingIsXJLink2())
                return false;

            // Each later check runs even after an earlier one fails, so all problems are reported
            // in one pass.
            if (!CheckXJLinkConnectedToGround())
                passed = false;

            if (!CheckXJLinkConnectorNets())
                passed = false;

            if (!CheckChainTdiTdo())
                passed = false;

            if (!CheckXJLinkTmsTckPins())
                passed = false;            

            // Runs whatever the result, so accessibility follows the current pin mapping even when
            // a check failed.
            XJLinkCnxnController.UpdateExternalXJLinkAccessibility(m_chain.PinMapping);

            return passed;
        }

        private void RemoveBoardIfNoConnections()
        {
            // The board is removed only when it exists and nothing connects to it.
            if (!XJLinkCnxnController.ConnectionsToXJLinkAdded() && XJLinkCnxnController.XJLink != null)
            {
                m_chain.Project.NCCircuit.RemoveBoard(XJLinkCnxnController.XJLink);
            }
        }

        /// <summary>
        /// Checks if the pin mapping used is XJLink2
        /// </summary>
        private bool CheckPinMappingIsXJLink2()
        {
            bool passed = true;

            // With no connections to the XJLink, any pin mapping type passes.
            if (XJLinkCnxnController.ConnectionsToXJLinkAdded())
            {
                if (!m_chain.PinMapping.IsXJLink2)
                {
                    var error = new Error(ErrorCategory.XJLink,
                            $"Connections to the XJLink can only be added if the Pin Mapping is " +
                            $"of XJLink2 type.") { Screens = new[] { ScreenId.PinMapping2, ScreenId.Connections } };
                    AddError(error);
                    passed = false;
                }
            }

            return passed;
        }

        /// <summary>
        /// Checks that the XJLink is connected to ground.
        /// </summary>
        /// <returns>True if pass, False if warning</returns>
        private bool CheckXJLinkConnectedToGround()
        {
            bool passed = true;
            // Ground is only judged once every pin has a connection; partly wired headers give no
            // warning here.
            if (XJLinkCnxnController.ConnectionsAddedForAllPins())
            {
                // We want to check the net connected to the header pins used in the pin mapping (+3V3 and GND)
                var customPins = XJLinkCnxnController.GetXJLinkHeaderPins(m_chain.PinMapping, PinUsage.UsagePin);
                var fixedPins = (XJLinkCnxnController.GetXJLinkHeaderPins(m_chain.PinMapping, PinUsage.Pullup3v3));

                var allPins = customPins.Concat(fixedPins).ToList();

                // One header pin on a ground net is enough to pass.
                if (!allPins.Any(p => p.Net.Category == NetCategory.Ground))
                {
                    AddWarning(new Warning(WarningId.XJLinkNotConnectedToGround, XJLinkConnectionName));
                    passed = false;
                }
            }

            return passed;
        }

        /// <summary>
        /// Check whether the XJLink connector pins are driven by the correct host TAP voltages.
        /// For example TDI must be from a 3V3 source.
        /// </summary>
        /// <returns>True if pass</returns>
        private bool CheckXJLinkConnectorNets()
        {
            bool passed = true;

            var xjlinkHeaderPins = XJLinkCnxnController.GetXJLinkHeaderPins();

            // With no header pins nothing is checked, TRST included, and the method passes.
            if (xjlinkHeaderPins.Any())
            {
                foreach (NCPin xjlinkPin in xjlinkHeaderPins)
                {
                    PinUsage tapType = XJLinkCnxnController.GetXJLinkPinUsageType(m_chain.PinMapping, xjlinkPin);

                    // Only header pins with a JTAG usage are tested; other pins may sit on power
                    // or ground freely.
                    if (tapType.IsJtagPin())
                    {
                        if (!CheckXJLinkTapPinNet(xjlinkPin, tapType.ToString()))
                            passed = false;
                    }
                }

                // test TRST signal
                NCPin trst = GetXJLinkTrstPin();

                if (trst != null && !CheckXJLinkTapPinNet(trst, "TRST"))
                    passed = false;
            }

            return passed;
        }

        /// <summary>
        /// Helper method to check whether the TAP pin net driving the specified XJLink header pin is valid.
        /// </summary>
        /// <returns>True if pass</returns>
        private bool CheckTapConnectionWithXJLink(NCPin pin, PinUsage tapType)
        {
            // Pass or fail comes from how many errors and warnings this call adds, so existing
            // entries are counted first.
            int origErrCount = m_errorsAndWarnings.Errors.Count;
            int origWarnCount = m_errorsAndWarnings.Warnings.Count;

            IEnumerable<NCPin> xjlinkPins = XJLinkCnxnController.GetConnectedXJLinkPins(pin, false);
            var connectedUsages = new List<PinUsage>();

            foreach (NCPin xjlinkPin in xjlinkPins)
            {
                PinUsage xjlinkPinUsage = XJLinkCnxnController.GetXJLinkPinUsageType(m_chain.PinMapping, xjlinkPin);
                connectedUsages.Add(xjlinkPinUsage);

                // A header pin with another usage is only an error when it can itself drive JTAG,
                // including TRST.
                if (xjlinkPinUsage != tapType && IsTapPin(xjlinkPin, out string xjlinkUsg))
                {
                    Error error = new Error(ErrorCategory.Connections,
                        $"{XJLinkConnectionName} connection: Pin {xjlinkPin.ToLink()} ({xjlinkUsg}) is connected to " +
                        $"{tapType} (pin {pin.PinNum}) on JTAG device {pin.Component.ToLink():c}.") { Screens = new[] { ScreenId.Connections } };
                    AddError(error);
                }
            }

            // Warn if net is not connected to the XJLink at all.
            bool shouldBeConnectedToXjlink = XJLinkCnxnController.GetConnectorPins(m_chain.PinMapping, tapType).Any();
            // Warns only when the mapping has a connector pin for this usage and none of the
            // connected header pins carries it.
            if (shouldBeConnectedToXjlink && !connectedUsages.Any(u => u == tapType))
            {
                AddNotConnectedToXJLinkWarning(tapType, pin);
            }

            return (m_errorsAndWarnings.Errors.Count - origErrCount) + (m_errorsAndWarnings.Warnings.Count - origWarnCount) == 0;
        }

        /// <summary>
        /// Checks the chain TDO pin driven by the XJLink and the TDI pin that drives the XJLink actually hit the devices that they are defined
        /// to hit in the pin mapping
        /// </summary>
        private bool CheckChainTdiTdo()
        {
            bool passed = true;

            // Reads the field directly; Check has already created the controller through the
            // property.
            if (m_xjlinkCnxnController.XJLink == null)
            {
                // Connections have not been manually added to the EXTJP header; Warnings/Errors like this only make sense if the check is
                // enabled manually.
                return passed;
            }

            // Checks up to four chains; the first uses TDI and TDO with no number, later ones
            // TDI2, TDO3 and so on.
            for (int i = 0; i < 4; i++)
            {
                string chainName = GetChainNameToDisplay(i);
                string tapIndex = i == 0 ? "" : (i + 1).ToString();

                void CheckChainTdiTdoCore(bool tdi)
                {
                    string tapType = tdi ? "TDI" : "TDO";
                    // Usages with no PinUsage member are skipped.
                    if (!Enum.TryParse(tapType + tapIndex, out PinUsage tapUsage))
                    {
                        return;
                    }

                    ChainDescriptionPin chainTap = tdi ? m_chain.TdiPins[i] : m_chain.TdoPins[i];
                    // Nothing is checked for a chain with no tap pin here or when the pin mapping
                    // does not use this usage.
                    if (chainTap == null || !m_chain.PinMapping.FindPinUsage(tapUsage).Any())
                    {
                        return;
                    }

                    IEnumerable<NCPin> pioConnectorPins = m_xjlinkCnxnController.GetConnectorPins(m_chain.PinMapping, tapUsage);

                    if (pioConnectorPins.Any())
                    {
                        // Fails when none of the connector pins for this usage is the chain's own
                        // tap pin.
                        if (!pioConnectorPins.Select(p => p.ToDescriptor().ToPinRef()).Contains(chainTap.Pin))
                        {
                            var firstSameTapType = m_xjlinkCnxnController.GetXJLinkHeaderPins(m_chain.PinMapping, tapUsage).FirstOrDefault();

                            var errorId = tdi ? ErrorCategory.NoTdiConnection : ErrorCategory.NoTdoConnection;
                            Error error = new Error(errorId, $"{XJLinkConnectionName} connection: " +
                                $"The {tapType} signal{ChainCheckBase.m_optionalChainArgument.Apply(chainName)} ({chainTap.Pin.ToLink()}) is not " +
                                $"connected to the {tapType}{tapIndex} pin on the XJLink ({firstSameTapType}).") { Screens = new[] { ScreenId.Connections, ScreenId.PinMapping2 } };
                            AddError(error);

                            passed = false;
                        }
                    }
                }

                CheckChainTdiTdoCore(tdi: true);
                CheckChainTdiTdoCore(tdi: false);
            }

            return passed;
        }

        /// <summary>
        /// Check the connection between XJLink's TMS and TCK pins and the corresponding TAP pins on each unique chain of devices.
        /// </summary>
        private bool CheckXJLinkTmsTckPins()
        {
            bool passed = true;

            // The sets keep one check per distinct driver, so chains that share a TMS or TCK
            // driver are checked once.
            HashSet<TdiTmsDriver> tmsDrivers = new HashSet<TdiTmsDriver>();
            HashSet<TdiTckDriver> tckDrivers = new HashSet<TdiTckDriver>();

            foreach (CompleteTapGroup tap in m_chain.CompleteTapGroups)
            {
                // A group with no devices has no TAP pins to check.
                if (tap.Devices.Count == 0)
                    continue;

                JtagDeviceDescriptor dev = tap.Devices[0];

                // The first device of the group stands for the group; it is skipped if it is not
                // in the chain order.
                NCComponent component = m_chain.ChainOrder.FirstOrDefault(c => c.ToDescriptor().Equals(dev));

                if (component != null)
                {
                    // Get the TAP pins from the device
                    NCPin tmsPin = component.TapPin[NCPinType.TdiTms];
                    NCPin tckPin = component.TapPin[NCPinType.TdiTck];

                    // now find the PioPin that drives TDI
                    List<PinUsage> tdi = tap.TapGroup.TdiPins;

                    // The drivers are found through the connector pin that drives the group's
                    // first TDI usage.
                    if (tdi.Count > 0)
                    {
                        var pioTdi = m_chain.PinMapping.FindPinUsage(tdi[0]);
                        if (pioTdi.Any())
                        {
                            // FindPinUsage gives 1-based pin numbers and Pins is 0-based, so pin 5
                            // is Pins[4].
                            ConnectorPin cPin = m_chain.PinMapping.Pins[(int)pioTdi.First() - 1];
                            var tckDriver = cPin.TdiTckDriver;
                            var tmsDriver = cPin.TdiTmsDriver;

                            if (tmsDrivers.Add(tmsDriver))
                            {
                                // check connection between TMS tap signal and XJLink
                                passed &= CheckTapConnectionWithXJLink(tmsPin, tmsDriver.ToUsage());
                            }
                            if (tckDrivers.Add(tckDriver))
                            {
                                // check connection between TCK tap signal and XJLink
                                passed &= CheckTapConnectionWithXJLink(tckPin, tckDriver.ToUsage());
                            }
                        }
                    }
                }
            }
            return passed;
        }

        /// <summary>
        /// Helper method to check whether the XJLink pin net connection is valid for the specified TAP pin type
        /// </summary>
        private bool CheckXJLinkTapPinNet(NCPin xjlinkPin, string tapType)
        {
            bool passed = true;

            if (xjlinkPin == null)
                return true;

            // Only a pin on a power or ground net is an error; other nets pass.
            if (!xjlinkPin.Net.IsPowerGround)
                return true;

            IEnumerable<NCPin> tapPins = XJLinkCnxnController.GetConnectorPins(xjlinkPin);

            if (tapPins.Any())
            {
                // Every connector pin reached adds its own error.
                foreach (var pin in tapPins)
                {
                    Error error = new Error(ErrorCategory.Connections,
                        $"{XJLinkConnectionName} connection: Pin {xjlinkPin.ToLink()} ({tapType}) is connected to pin {pin.ToLink()} which is on a {xjlinkPin.Net.Category.GetDescription()}.") { Screens = new[] { ScreenId.Connections } };
                    AddError(error);
                    passed = false;
                }
            }

            return passed;
        }

        /// <summary>
        /// Get the net on the XJLink connector pin driving the TRST pin.
        /// </summary>
        private NCPin GetXJLinkTrstPin()
        {
            var pm = m_chain.PinMapping;

            // Find the pin connected to the TRST function in the pin map. This is a common set up that engineers may wish to use.
            foreach (PioPin pin in pm.PioPins)
            {
                // The first PIO pin whose name has "TRST" in it, in any case, is used; later
                // matches are ignored.
                if (pin.Name.Contains("TRST", StringComparison.OrdinalIgnoreCase))
                    return XJLinkCnxnController.GetXJLinkHeaderPin((int)pin.Pin.PinNum);
            }

            return null;
        }

        /// <summary>
        /// Check if the given xjlinkPin could drive JTAG signals modeled in XJDeveloper and if so set up a string correctly
        /// </summary>
        /// <param name="usageStr">Set to a TAP pin string e.g. TDI2, TDO1... if True. Default ("") if False.</param>
        /// <returns>True if xjlinkPin can drive JTAG signals</returns>
        private bool IsTapPin(NCPin xjlinkPin, out string usageStr)
        {
            usageStr = "";
            PinUsage usage = XJLinkCnxnController.GetXJLinkPinUsageType(m_chain.PinMapping, xjlinkPin);
            if (usage.IsJtagPin())
            {
                usageStr = usage.ToString();
                return true;
            }

            NCPin trst = GetXJLinkTrstPin();
            // Compared only after the JTAG usage test fails, so a pin with a JTAG usage reports
            // that usage rather than TRST.
            if (trst != null && xjlinkPin == trst)
            {
                usageStr = "TRST"; 
                return true;
            }

            return false;
        }

        /// <summary>
        /// Put out a warning that a TAP pin isn't connected to the XJLink pin.
        /// </summary>
        private void AddNotConnectedToXJLinkWarning(PinUsage tapType, NCPin pin)
        {
            AddWarning(new Warning(WarningId.TapNotConnectedToXjlink, XJLinkConnectionName, tapType, pin.DisplayName, tapType));
        }
    }
}
