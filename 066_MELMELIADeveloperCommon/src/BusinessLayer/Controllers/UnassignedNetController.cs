/*
 * Classifies circuit nets as likely power, ground or termination-reference nets from the
 * components attached to them, not only from their names. On first use, CheckInitialised builds
 * name regexes from the filter categories and runs CheckComponentsInAllNets. That run caches the
 * capacitor count of each net, the nets that pass the pull-resistor test and the nets with enough
 * bias or termination resistor pins, and the public queries read those caches. Nets linked to
 * assigned power or ground nets through low-value resistors or connectors are collected
 * separately, and only when first asked for. A FiltersChanged event rebuilds the regexes and every
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using JetBrains.Annotations;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.SingleInstance)]
    public class UnassignedNetController : IUnassignedNetController, IDisposable
    {
        /// <summary>
        /// At least 2 fitted capacitors make a net suggested, and a net needs at least 2 bias or
        /// termination resistor pins. With 3 or more pull-resistor pins, a net becomes a power or
        /// ground candidate without the ratio test.
        /// </summary>
        private const int MinNumCapacitors = 2;
        private const int MinNumBiasTermResistors = 2;
        private const int MinNumPullResistors = 3;
        /// <summary>
        /// In the ratio test, capacitors, low-value resistors or connectors and pull-resistor pins
        /// must together reach half the fitted devices on the net.
        /// </summary>
        private const double CapacitorResistorAndConnectorThresholdFraction = 0.5;
        /// <summary>
        /// Holds only nets with at least one fitted capacitor, so a net that is absent reads as a
        /// count of 0.
        /// </summary>
        private Dictionary<NetDescriptor, int> m_netCapacitorCounts;
        private readonly IQueryNetController m_queryNetController;
        private readonly IQueryDeviceController m_queryDeviceController;
        private readonly IQueryPinController m_queryPinController;
        private readonly IFiltersController m_filtersController;
        private readonly INetClassesController m_netClassesController;
        private readonly IUnfittedDeviceSuggester m_queryUnfittedDevice;
        /// <summary>
        /// Null until first queried or recalculated; IsNetLinkedToPower and IsNetLinkedToGround
        /// fill both sets on demand.
        /// </summary>
        private HashSet<NetDescriptor> m_netsLinkedToPower;
        private HashSet<NetDescriptor> m_netsLinkedToGround;
        private HashSet<NetDescriptor> m_potentialPowerGroundNets = new HashSet<NetDescriptor>();
        private HashSet<NetDescriptor> m_netsAboveBiasTermResThreshold = new HashSet<NetDescriptor>();
        private Regex m_powerRegex;
        private Regex m_groundRegex;
        private Regex m_termRefRegex;
        private Regex m_deviceRegex;
        /// <summary>
        /// Set once CheckInitialised has built the regexes and caches; FiltersChanged_Update
        /// rebuilds them without changing this flag.
        /// </summary>
        private bool m_initialised;
        private bool m_isDisposed;

        public UnassignedNetController([NotNull] IFiltersController filtersController,
            [NotNull] IQueryNetController queryNetController,
            [NotNull] IQueryDeviceController queryDeviceController,
            [NotNull] IQueryPinController queryPinController,
            [NotNull] INetClassesController netClassesController,
            [NotNull] IUnfittedDeviceSuggester queryUnfittedDevice)
        {
            m_queryNetController = queryNetController;
            m_queryDeviceController = queryDeviceController;
            m_queryPinController = queryPinController;
            m_filtersController = filtersController;
            m_netClassesController = netClassesController;
            m_queryUnfittedDevice = queryUnfittedDevice;
            // The subscription stays in place until Dispose removes it, and every filter change
            // triggers a full recomputation.
            m_filtersController.FiltersChanged += FiltersChanged_Update;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The handler is removed only on the first dispose with disposing true; later calls
            // just set the flag again.
            if (!m_isDisposed && disposing)
            {
                m_filtersController.FiltersChanged -= FiltersChanged_Update;
            }

            m_isDisposed = true;
        }

        public Dictionary<NetDescriptor, int> GetNetsWithMinNoOfCapacitors(
            List<NetDescriptor> filteredNets, int capacitorNoThreshold)
        {
            CheckInitialised();

            // Keeps the nets whose count reaches the threshold and maps each one to that count.
            // filteredNets must not list a net twice, because ToDictionary rejects duplicate keys.
            // A threshold of 0 or below also keeps nets with no capacitors, mapped to 0.
            return filteredNets.Where(n => GetCapacitorCount(n) >= capacitorNoThreshold).ToDictionary(n => n, GetCapacitorCount);
        }

        public bool IsNetLinkedToPower(NetDescriptor net)
        {
            // One recalculation fills the ground set too, so a later ground query does not
            // recompute.
            if (m_netsLinkedToPower == null)
            {
                ReCalculateLinkedToPowerGroundNets();
            }

            return m_netsLinkedToPower!.Contains(net);
        }

        public bool IsNetLinkedToGround(NetDescriptor net)
        {
            if (m_netsLinkedToGround == null)
            {
                ReCalculateLinkedToPowerGroundNets();
            }

            return m_netsLinkedToGround!.Contains(net);
        }

        public void ReCalculateLinkedToPowerGroundNets()
        {
            CheckInitialised();
            
            // Reset hashsets
            m_netsLinkedToPower = GetLinkedNets(PowerNetType.Power).ToSet();
            m_netsLinkedToGround = GetLinkedNets(PowerNetType.Ground).ToSet();
        }

        public bool IsSuggestedByCapacitorCount(NetDescriptor net)
        {
            CheckInitialised();

            // A count of 1 fails and a count of 2 passes; nets missing from the dictionary have no
            // fitted capacitors and are never suggested.
            return m_netCapacitorCounts.TryGetValue(net, out int capacitorCount) && capacitorCount >= MinNumCapacitors;
        }

        public bool IsPowerByComponents(NetDescriptor net)
        {
            CheckInitialised();

            // The name must match the power pattern, and the net must also have passed the
            // component test in NetPossiblePowerGround.
            return IsPowerByName(net) && m_potentialPowerGroundNets.Contains(net);
        }
        
        public bool IsGroundByComponents(NetDescriptor net)
        {
            CheckInitialised();
            
            return IsGroundByName(net) && m_potentialPowerGroundNets.Contains(net);
        }

        public bool IsTermRefByComponents(NetDescriptor net)
        {
            CheckInitialised();

            // A name match relaxes the rule so that only the resistor threshold is needed. Without
            // one, the net also needs at least 2 capacitors and must not be a power or ground
            // candidate. For example, 3 capacitors, 2 qualifying resistor pins and a failed power
            // test is accepted.
            if (IsTermRefByName(net))
            {
                return m_netsAboveBiasTermResThreshold.Contains(net);
            }
            
            return m_netsAboveBiasTermResThreshold.Contains(net) && IsSuggestedByCapacitorCount(net) && !m_potentialPowerGroundNets.Contains(net);
        }

        public string GetSuggestedByCapacitorDisplayName(NetDescriptor net)
        {
            CheckInitialised();

            // Gives the net text without brackets, then the capacitor count in parentheses; a
            // count of 3 ends in " (3)".
            return $"{net.ToString(showBrackets: false)} ({GetCapacitorCount(net)})";
        }

        public int GetCapacitorCount(NetDescriptor net)
        {
            CheckInitialised();

            // TryGetValue leaves the count at 0 when the net has no fitted capacitors.
            m_netCapacitorCounts.TryGetValue(net, out int capacitorCount);

            return capacitorCount;
        }

        public bool NameMatchesRegexFilter(NetDescriptor net, PowerNetType type)
        {
            CheckInitialised();

            switch (type)
            {
                case PowerNetType.Power:
                    return IsPowerByName(net);
                                        
                case PowerNetType.Ground:
                    return IsGroundByName(net);
                    
                // Reference nets are matched against the termination pattern, and any other type
                // returns false.
                case PowerNetType.Reference:
                    return IsTermRefByName(net); 
                
                default:
                    return false;
            }
        }

        /// <summary>
        /// Finds nets one hop away from the assigned nets of the given type. Pins on those nets
        /// lead to fitted low-value resistors or connectors, and every pin on such a device yields
        /// its net. Except removes the starting nets and also drops duplicates, so a net reached
        /// through two devices appears once.
        /// </summary>
        private IEnumerable<NetDescriptor> GetLinkedNets(PowerNetType type)
        {
            var pwrOrGndNets = m_queryNetController.GetAssignedPowerNets(type);
            
            return pwrOrGndNets
                .SelectMany(n => m_queryNetController.AllConnectedPins(n))
                .Select(p => p.Device)
                .Where(d => m_filtersController.IsDeviceLowValueResistorOrConnector(d) && IsFitted(d))
                .SelectMany(d => m_queryDeviceController.GetPinsOnDevice(d))
                .Select(p => m_queryPinController.GetNet(p)).Except(pwrOrGndNets);
        }

        private void CheckComponentsInAllNets()
        {
            IEnumerable<NetDescriptor> nets = m_queryNetController.GetNetsInCircuit();
            // Rebuilt from scratch on each run, so counts left over from earlier filters are
            // discarded.
            m_netCapacitorCounts = new Dictionary<NetDescriptor, int>();

            foreach (NetDescriptor net in nets)
            {
                // Each fitted capacitor counts once per net, because GetDevices returns distinct
                // devices.
                int capacitors = GetDevices(net)
                    .Count(d => m_filtersController.MatchesBuiltInFilter(d, BuiltInFilterType.Capacitors) &&
                                IsFitted(d));

                if (capacitors > 0)
                {
                    m_netCapacitorCounts.Add(net, capacitors);
                }
            }

            // Must run after the capacitor counts are filled, because NetPossiblePowerGround
            // rejects nets missing from that dictionary.
            m_potentialPowerGroundNets = nets.Where(NetPossiblePowerGround).ToSet();

            // A net qualifies when the pin counts of its fitted devices sum to at least 2. For
            // example, one resistor and one connector, each with one qualifying pin on the net,
            // give 1 + 1 = 2.
            m_netsAboveBiasTermResThreshold = nets.Where(
                net => GetDevices(net).Where(IsFitted).Sum(
                    d => PotentialBiasTermResistorConnections(d, net)) >= MinNumBiasTermResistors)
                .ToSet();
        }

        private bool NetPossiblePowerGround(NetDescriptor net)
        {
            // A net needs at least one fitted capacitor before anything else is checked.
            if (!m_netCapacitorCounts.ContainsKey(net))
            {
                return false;
            }

            var deviceConnections = m_queryNetController.DirectlyConnectedPins(net).Select(p => p.Device).Distinct()
                .Where(IsFitted).ToList();

            var numPotentialPullResistorConnections = deviceConnections.Sum(d => PotentialPullResistorConnections(d, net));

            // With no pull-resistor pins the net is rejected outright; with 3 or more it is
            // accepted outright.
            if (numPotentialPullResistorConnections == 0)
            {
                return false;
            }

            if (numPotentialPullResistorConnections >= MinNumPullResistors)
            {
                return true;
            }

            // Otherwise the ratio test decides. For example, 6 fitted devices with 2 capacitors
            // and 1 pull-resistor pin give 2 + 1 = 3, which meets 6 × 0.5 = 3, so the net passes.
            return deviceConnections.Count(d => m_filtersController.MatchesBuiltInFilter(d, BuiltInFilterType.Capacitors) || m_filtersController.IsDeviceLowValueResistorOrConnector(d))
                + numPotentialPullResistorConnections
                >= deviceConnections.Count * CapacitorResistorAndConnectorThresholdFraction;
        }

        private void SetRegexPatternsFromFilters()
        {
            // Each pattern comes from the first category whose display name contains the word,
            // compared case-sensitively. If there is no such category, or its RegExp is null, a
            // built-in default is used.
            string powerPattern = m_filtersController.GetNetCategories().FirstOrDefault(nc => nc.DisplayName.Contains("Power"))?.RegExp ?? AppsCommon.Properties.Resources.Regex_Selector_PowerNet;
            string groundPattern = m_filtersController.GetNetCategories().FirstOrDefault(nc => nc.DisplayName.Contains("Ground"))?.RegExp ?? AppsCommon.Properties.Resources.Regex_Selector_GroundNet;
            string termPattern = m_filtersController.GetNetCategories().FirstOrDefault(nc => nc.DisplayName.Contains("Term"))?.RegExp ?? AppsCommon.Properties.Resources.Regex_Selector_TermRefNet;
            string devicePattern = m_filtersController.GetDeviceCategories().FirstOrDefault(nc => nc.DisplayName.Contains("Suggested Devices"))?.RegExp ?? @"^(IC|U)[0-9]+";
            
            // IgnorePatternWhitespace makes unescaped spaces in a category pattern insignificant,
            // so a literal space must be escaped.
            m_deviceRegex = new Regex(devicePattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            m_powerRegex = new Regex(powerPattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            m_groundRegex = new Regex(groundPattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            m_termRefRegex = new Regex(termPattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        }

        /// <summary>
        /// Counts a device's pins on the net, but only for resistors or connectors whose component
        /// passes the pull-resistor BOM check. A qualifying resistor with both ends on the net
        /// counts 2, and pins are matched by net name.
        /// </summary>
        private int PotentialPullResistorConnections(DeviceDescriptor device, NetDescriptor net)
        {
            if (!(IsDeviceMatchForFilter(device, BuiltInFilterType.Resistors) || IsDeviceMatchForFilter(device, BuiltInFilterType.Connectors)))
            {
                return 0;
            }

            NCComponent component = m_netClassesController.GetNCComponent(device);

            if (component is not null)
            {
                if (!component.IsBomWithinPullResistorThreshold())
                {
                    return 0;
                }

                return component.Pins.Count(p => p.Net.Name == net.NetName);
            }

            return 0;
        }
        
        //check if device is a resistor or connector that is connected to a net that is also connected to a suggested device
        private int PotentialBiasTermResistorConnections(DeviceDescriptor device, NetDescriptor potentialRefNet)
        {
            if (!(IsDeviceMatchForFilter(device, BuiltInFilterType.Resistors) || IsDeviceMatchForFilter(device, BuiltInFilterType.Connectors)))
            {
                return 0;
            }

            NCComponent component = m_netClassesController.GetNCComponent(device);

            if (component is not null)
            {
                //check the component has pins that are connected to nets other than the potential ref net, and that these nets are also connected to a suggested device
                // ReSharper disable once ReplaceWithSingleCallToAny
                if (component.Pins.Where(p => p.Net.Name != potentialRefNet.NetName)
                    .Where(p => p.Net.DirectlyConnectedPins.Any(cp => m_deviceRegex.IsMatch(cp.Component.Reference)))
                    .Any())
                { 
                    // The BOM check applies only once a link to a suggested device is found; the
                    // result is then this device's pin count on the candidate net.
                    if (!component.IsBomWithinBiasTermResistorThreshold())
                    {
                        return 0;
                    }

                    return component.Pins.Count(p => p.Net.Name == potentialRefNet.NetName);
                }
            }

            return 0;
        }

        private bool IsDeviceMatchForFilter(DeviceDescriptor device, BuiltInFilterType type)
        {
            // Matches the device reference, not its value, against the built-in filter's pattern.
            return Regex.IsMatch(device.Reference, m_filtersController.GetBuiltInFilterRegex(type), RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        }

        private bool IsFitted(DeviceDescriptor device)
        {
            return !m_queryUnfittedDevice.IsSuggestedAsUnfitted(device);
        }

        private void CheckInitialised()
        {
            // Later calls return at once, so only the first call pays for the full scan of circuit
            // nets.
            if (m_initialised)
            {
                return;
            }
            
            // The regexes must exist before CheckComponentsInAllNets runs, because the
            // bias-termination check uses m_deviceRegex.
            SetRegexPatternsFromFilters();

            CheckComponentsInAllNets();

            m_initialised = true;
        }

        private void FiltersChanged_Update(object sender, EventArgs e)
        {
            // Repeats the initialisation steps in the same order, then refreshes the linked sets
            // so they follow the new filters.
            SetRegexPatternsFromFilters();
            CheckComponentsInAllNets();
            ReCalculateLinkedToPowerGroundNets();
        }

        private IEnumerable<DeviceDescriptor> GetDevices(NetDescriptor net)
        {
            // Distinct stops a device with several pins on the net from being counted more than
            // once.
            return m_queryNetController.DirectlyConnectedPins(net).Select(p => p.Device).Distinct();
        }

        private bool IsPowerByName(NetDescriptor net)
        {
            return m_powerRegex.IsMatch(net.NetName);
        }

        private bool IsGroundByName(NetDescriptor net)
        {
            return m_groundRegex.IsMatch(net.NetName);
        }

        private bool IsTermRefByName(NetDescriptor net)
        {
            return m_termRefRegex.IsMatch(net.NetName);
        }
    }
}
