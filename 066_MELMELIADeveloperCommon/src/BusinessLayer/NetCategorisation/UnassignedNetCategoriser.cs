/*
 * Scores each net in the circuit as a likely power, ground or termination-reference net. Each
 * score combines a regex match on the net's name, whether the net is linked, and counts of fitted
 * capacitors and resistors on the net. CheckInitialised, which the public queries call first,
 * computes the costly per-net facts in one batch: capacitor counts, potential power/ground nets
 * and nets with enough bias/termination resistors. These stay cached until ClearCache resets the
 * flag. Linked-net sets are built lazily for each type. When either filter controller raises
 * FiltersChanged, the regexes, component caches and linked sets are all rebuilt at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;

namespace MELMELIA.DeveloperCommon.BusinessLayer.NetCategorisation
{
    [Lifetime(Lifetime.ProjectScope, LifetimeScope.Project)]
    public partial class UnassignedNetCategoriser : IUnassignedNetCategoriser, IDisposable
    {
        /// <summary>
        /// A net needs at least this many fitted capacitors for IsSuggestedByCapacitorCount to
        /// return true.
        /// </summary>
        private const int MinNumCapacitors = 2;
        /// <summary>
        /// The summed qualifying resistor pin connections a net needs to enter
        /// m_netsAboveBiasTermResThreshold.
        /// </summary>
        private const int MinNumBiasTermResistors = 2;
        /// <summary>
        /// A capacitor-bearing net with at least this many pull-resistor connections counts as
        /// potential power/ground without the ratio test.
        /// </summary>
        private const int MinNumPullResistors = 3;
        /// <summary>
        /// For the ratio test in NetPossiblePowerGround, the capacitor, low-value resistor and
        /// connector devices plus the pull connections must reach this fraction of the net's fitted
        /// devices.
        /// </summary>
        private const double CapacitorResistorAndConnectorThresholdFraction = 0.5;
        private readonly IQueryNetController m_queryNetController;
        private readonly IQueryDeviceController m_queryDeviceController;
        private readonly IQueryPinController m_queryPinController;
        private readonly IDeviceFiltersController m_deviceFiltersController;
        private readonly NetFiltersController m_netFiltersController;
        private readonly INetClassesController m_netClassesController;
        private readonly IUnfittedDeviceSuggester m_queryUnfittedDevice;
        private readonly IPassiveDeviceCategorisationSuggester m_passiveDeviceCategorisationSuggester;
        /// <summary>
        /// SetRegexPatternsFromFilters builds these four regexes, and they must exist before names
        /// are matched or bias resistors are counted.
        /// </summary>
        private Regex m_powerRegex;
        private Regex m_groundRegex;
        private Regex m_termRefRegex;
        private Regex m_deviceRegex;
        /// <summary>
        /// Only nets with at least one fitted capacitor have an entry, and a missed lookup counts
        /// as 0. The dictionary is concurrent because Parallel.ForEach fills it.
        /// </summary>
        private readonly ConcurrentDictionary<NetDescriptor, int> m_netCapacitorCounts = new ConcurrentDictionary<NetDescriptor, int>();
        /// <summary>
        /// Stays false until CheckInitialised runs, and ClearCache resets it to force a full
        /// rebuild on the next query.
        /// </summary>
        private bool m_initialised;
        private bool m_isDisposed;
        private HashSet<NetDescriptor> m_potentialPowerGroundNets = new HashSet<NetDescriptor>();
        private HashSet<NetDescriptor> m_netsAboveBiasTermResThreshold = new HashSet<NetDescriptor>();
        /// <summary>
        /// Holds one slot per PowerNetType, indexed by the enum's integer value, and a null slot
        /// means that type has not been calculated yet.
        /// </summary>
        private readonly HashSet<NetDescriptor>[] m_linkedNets = new HashSet<NetDescriptor>[3];

        /// <summary>
        /// Lets callers read and replace a whole set by PowerNetType without casting the enum
        /// themselves.
        /// </summary>
        private IndexedProperty<PowerNetType, HashSet<NetDescriptor>> LinkedNets { get; }

        public UnassignedNetCategoriser(IDeviceFiltersController deviceFiltersController, NetFiltersController netFiltersController,
            IQueryNetController queryNetController, IQueryDeviceController queryDeviceController, IQueryPinController queryPinController,
            INetClassesController netClassesController, IUnfittedDeviceSuggester queryUnfittedDevice,
            IPassiveDeviceCategorisationSuggester passiveDeviceSuggester)
        {
            m_queryNetController = queryNetController;
            m_queryDeviceController = queryDeviceController;
            m_queryPinController = queryPinController;
            m_deviceFiltersController = deviceFiltersController;
            m_netFiltersController = netFiltersController;
            m_netClassesController = netClassesController;
            m_queryUnfittedDevice = queryUnfittedDevice;
            m_passiveDeviceCategorisationSuggester = passiveDeviceSuggester;

            // Subscribed here and removed in Dispose, so the caches are rebuilt whenever the
            // device or net filters change.
            m_deviceFiltersController.FiltersChanged += FiltersChanged_Update;
            m_netFiltersController.FiltersChanged += FiltersChanged_Update;

            LinkedNets = new IndexedProperty<PowerNetType, HashSet<NetDescriptor>>(
                                                                type => m_linkedNets[(int)type],
                                                                (type, set) => m_linkedNets[(int)type] = set);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The first disposing call unsubscribes from both filter events, and any later call only
        /// sets the flag again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(!m_isDisposed
               & disposing)
            {
                m_deviceFiltersController.FiltersChanged -= FiltersChanged_Update;
                m_netFiltersController.FiltersChanged -= FiltersChanged_Update;
            }

            m_isDisposed = true;
        }

        public IEnumerable<NetDescriptor> LinkedPowerNets => LinkedNets[PowerNetType.Power];
        public IEnumerable<NetDescriptor> LinkedGroundNets => LinkedNets[PowerNetType.Ground];
        public IEnumerable<NetDescriptor> LinkedTermRefNets => LinkedNets[PowerNetType.TerminationReference];

        public bool IsNetLinked(NetDescriptor net, PowerNetType type)
        {
            // Builds the set for this type on first use, so lookups work before
            // ReCalculateAllLinkedNets has ever been called.
            if(LinkedNets[type] == null)
            {
                ReCalculateLinkedNets(type);
            }

            return LinkedNets[type].Contains(net);
        }

        public void ReCalculateAllLinkedNets()
        {
            ReCalculateLinkedNets(PowerNetType.Power);
            ReCalculateLinkedNets(PowerNetType.Ground);
            ReCalculateLinkedNets(PowerNetType.TerminationReference);
        }
        
        public void ReCalculateLinkedNets(PowerNetType type)
        {
            // Makes sure the caches exist, then replaces the stored set for this type with a fresh
            // one built from GetLinkedNets.
            CheckInitialised();
            LinkedNets[type] = GetLinkedNets(type).ToSet();
        }

        /// <summary>
        /// The next query rebuilds the regexes and all component caches, but the linked-net sets
        /// are left as they were.
        /// </summary>
        public void ClearCache()
        {
            m_netCapacitorCounts.Clear();
            m_initialised = false;
        }

        public bool IsSuggestedByCapacitorCount(NetDescriptor net)
        {
            CheckInitialised();

            // A net with no fitted capacitor has no entry, so TryGetValue fails and the result is
            // false.
            return m_netCapacitorCounts.TryGetValue(net, out var numCapacitors) && numCapacitors >= MinNumCapacitors;
        }

        public bool IsSuggestedByComponents(NetDescriptor net, PowerNetType type)
        {
            CheckInitialised();

            // Termination-reference nets use their own resistor-based rule instead of the
            // power/ground test.
            if(type==PowerNetType.TerminationReference)
            {
                return IsSuggestedTermRefByComponents(net);
            }

            return MatchNetName(net, type).HasMatch
                   && IsPotentialPowerGroundNet(net);
        }

        private bool IsSuggestedTermRefByComponents(NetDescriptor net)
        {
            // With a name match, enough bias/termination resistor connections suffice. Without
            // one, the net must also carry at least two fitted capacitors and must not look like
            // power or ground, so a net with 3 capacitors that is in m_potentialPowerGroundNets is
            // rejected.
            return MatchNetName(net, PowerNetType.TerminationReference).HasMatch
                       ? IsNumBiasTermResistorsAboveThreashold(net)
                       : IsNumBiasTermResistorsAboveThreashold(net) && IsSuggestedByCapacitorCount(net) && !IsPotentialPowerGroundNet(net);
        }

        public NetNameRegexMatch MatchNetName(NetDescriptor net, PowerNetType type)
        {
            CheckInitialised();
            // Any PowerNetType other than these three throws ArgumentException.
            var regex = type switch 
            {
                PowerNetType.Power => m_powerRegex,
                PowerNetType.Ground => m_groundRegex,
                PowerNetType.TerminationReference => m_termRefRegex,
                _ => throw new ArgumentException($"Unexpected {nameof(PowerNetType)}: {type}")
            };
            return new NetNameRegexMatch(regex, net);
        }

        public bool IsNumBiasTermResistorsAboveThreashold(NetDescriptor net)
        {
            CheckInitialised();
            return m_netsAboveBiasTermResThreshold.Contains(net);
        }

        public bool IsPotentialPowerGroundNet(NetDescriptor net)
        {
            CheckInitialised();
            return m_potentialPowerGroundNets.Contains(net);
        }

        public int GetCapacitorCount(NetDescriptor net)
        {
            CheckInitialised();
            // A net missing from the cache leaves count at its default of 0.
            m_netCapacitorCounts.TryGetValue(net, out var count);
            return count;
        }
        
        public NetScores CalculateScores(NetDescriptor net)
        {
            var capCount = GetCapacitorCount(net);
            return new NetScores(
                net,
                capCount,
                GetPowerScore(net),
                GetGroundScore(net),
                GetTermRefScore(net));
        }

        public IEnumerable<NetScores> CalculateAllScores()
        {
            // The linked sets are refreshed before the query is returned. Scoring is deferred and
            // runs in parallel only when the caller enumerates the result, with no guaranteed
            // output order.
            ReCalculateAllLinkedNets();

            return m_queryNetController.GetNetsInCircuit()
                .AsParallel()
                .WithMergeOptions(ParallelMergeOptions.AutoBuffered)
                .Select(CalculateScores);
        }
        
        private ScoreData GetPowerScore(NetDescriptor net)
        {
            return CalculateScore(net, PowerNetType.Power);
        }

        private ScoreData GetGroundScore(NetDescriptor net)
        {
            return CalculateScore(net, PowerNetType.Ground);
        }

        private ScoreData GetTermRefScore(NetDescriptor net)
        {
            return CalculateScore(net, PowerNetType.TerminationReference);
        }

        private ScoreData CalculateScore(NetDescriptor net, PowerNetType powerNetType)
        {
            var (nameMatch, isNetLinked, suggestedByComponents) = GetScoringCriteria(net, powerNetType);

            float score;
            // An exact name match gives the maximum score whatever the component evidence says.
            if(nameMatch.ExactMatch)
            {
                score = 1.0f;
            }
            else
            {
                // The evidence points start from the capacitor count, then add 1 for a partial
                // name match, 2 for a component suggestion and 1 for being linked.
                var numCaps = GetCapacitorCount(net);

                numCaps += nameMatch.HasMatch ? 1 : 0;
                numCaps += suggestedByComponents ? 2 : 0;
                numCaps += isNetLinked ? 1 : 0;

                // Maps n points to 1 − 1/(n/5 + 1), which rises towards 1 but never reaches it: 0
                // points give 0, 5 give 0.5 and 10 give about 0.667. For example, 2 capacitors
                // plus a name match and a link make 4 points and a score of about 0.444.
                score = 1.0f - 1.0f / (numCaps / 5.0f + 1.0f);
            }

            return new ScoreData(nameMatch, isNetLinked, suggestedByComponents, score);
        }

        private (NetNameRegexMatch NameMatch, bool IsNetLinked, bool SuggestedByComponents) GetScoringCriteria(NetDescriptor net, PowerNetType netType)
        {
            // May build the linked set for this type on its first call.
            var isNetLinked = IsNetLinked(net, netType);
            var suggestedByComponents = IsSuggestedByComponents(net, netType);
            var nameMatch = MatchNetName(net, netType);
            return (nameMatch, isNetLinked, suggestedByComponents);
        }

        private void CheckComponentsInAllNets()
        {
            var nets = m_queryNetController.GetNetsInCircuit().AsParallel();
            
            // Cleared before the parallel fill so that counts from an earlier pass do not linger
            // for nets that now have none.
            m_netCapacitorCounts.Clear();
            Parallel.ForEach(nets, net =>
            {
                // Counts the distinct fitted devices on the net that match the built-in capacitor
                // filter.
                var numCapacitors = DevicesOnNet(net).Count(d => m_deviceFiltersController.MatchesBuiltInFilter(d, BuiltInFilterType.Capacitor) && IsFitted(d));
                if (numCapacitors > 0)
                {
                    m_netCapacitorCounts.Add(net, numCapacitors);
                }
            });

            // Runs after the capacitor counts are filled, because NetPossiblePowerGround rejects
            // any net without an entry there.
            m_potentialPowerGroundNets = nets.Where(NetPossiblePowerGround).ToSet();
            // For example, two resistors that each have one pin on the net and whose other side
            // reaches a matching device give 2 and qualify.
            m_netsAboveBiasTermResThreshold = nets.Where(net => NumPotentialBiasTermResistors(net) >= MinNumBiasTermResistors).ToSet();
        }

        private int NumPotentialBiasTermResistors(NetDescriptor net)
        {
            return DevicesOnNet(net)
                   .Where(IsFitted)
                   .Sum(d => PotentialBiasTermResistorConnections(d, net));

            // Returns how many of a resistor's pins sit on the candidate reference net. It returns
            // 0 unless the device is a resistor or pack with a net-classes component, another of
            // its pins leads to a device matching m_deviceRegex, and its BOM value is within the
            // bias/termination threshold.
            int PotentialBiasTermResistorConnections(DeviceDescriptor device, NetDescriptor potentialRefNet)
            {
                if (!IsDeviceMatchForFilter(device, BuiltInFilterType.Resistor)
                    && !IsDeviceMatchForFilter(device, BuiltInFilterType.ResistorPacks))
                {
                    return 0;
                }

                var ncDevice = m_netClassesController.GetNCComponent(device);
                if (ncDevice is null)
                {
                    return 0;
                }

                // Nets are compared by name between the net-classes model and the descriptor.
                var otherPins = ncDevice.Pins.Where(p => p.Net.Name != potentialRefNet.NetName);
                if (!otherPins.Any(p => p.Net.DirectlyConnectedPins.Any(cp => m_deviceRegex.IsMatch(cp.Component.Reference))))
                {
                    return 0;
                }

                return ncDevice.IsBomWithinBiasTermResistorThreshold()
                    ? ncDevice.Pins.Count(p => p.Net.Name == potentialRefNet.NetName)
                    : 0;
            }
        }

        private IEnumerable<DeviceDescriptor> DevicesOnNet(NetDescriptor net)
        {
            // Distinct stops a device that has several pins on the net from being counted more
            // than once.
            return m_queryNetController.DirectlyConnectedPins(net).Select(p => p.Device).Distinct();
        }

        private bool NetPossiblePowerGround(NetDescriptor net)
        {
            // Only nets with at least one fitted capacitor can qualify.
            if(!m_netCapacitorCounts.ContainsKey(net))
            {
                return false;
            }

            var devices =
                m_queryNetController.DirectlyConnectedPins(net)
                    .Select(p => p.Device)
                    .Where(d => IsFitted(d))
                    .Distinct().ToList();

            var numPullConnections = devices.Sum(d => PotentialPullResistorConnections(d, net));
            // No pull-resistor connection rules the net out, while three or more accept it
            // outright.
            if(numPullConnections == 0)
            {
                return false;
            }
            if(numPullConnections >= MinNumPullResistors)
            {
                return true;
            }

            // For example, with 6 fitted devices, 2 devices counted here and 1 pull connection
            // give 3, which is at least 6 × 0.5, so the net qualifies.
            var numResistorsAndConnectors =
                devices.Count(d =>
                    m_deviceFiltersController.MatchesBuiltInFilter(d, BuiltInFilterType.Capacitor) ||
                    m_deviceFiltersController.IsDeviceLowValueResistorOrConnector(d));

            return (numResistorsAndConnectors + numPullConnections) >= devices.Count * CapacitorResistorAndConnectorThresholdFraction;
        }

        private void SetRegexPatternsFromFilters()
        {
            // Each pattern comes from the first net category with this exact display name, and
            // falls back to a built-in resource when there is no such category or its RegExp is
            // null.
            var powerPattern = m_netFiltersController
                        .GetNetCategories()
                        .FirstOrDefault(nc => nc.DisplayName == "Suggested Power Nets")
                        ?.RegExp
                    ?? Resources.Regex_Selector_PowerNet;
            var groundPattern = m_netFiltersController
                        .GetNetCategories()
                        .FirstOrDefault(nc => nc.DisplayName == "Suggested Ground Nets")
                        ?.RegExp
                    ?? Resources.Regex_Selector_GroundNet;
            var termRefPattern = m_netFiltersController
                        .GetNetCategories()
                        .FirstOrDefault(nc => nc.DisplayName == "Suggested Termination Reference Nets")
                        ?.RegExp
                    ?? Resources.Regex_Selector_TermRefNet;
            // Device categories are matched by a display name that contains this text, and the
            // default pattern matches references such as U12 or IC3.
            var devicePattern = m_deviceFiltersController
                        .GetDeviceCategories()
                        .FirstOrDefault(nc => nc.DisplayName.Contains("Suggested Devices"))
                        ?.RegExp
                    ?? @"^(IC|U)[0-9]+";

            // Because of IgnorePatternWhitespace, unescaped spaces in filter patterns are ignored
            // rather than matched.
            m_deviceRegex = new Regex(devicePattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            m_powerRegex = new Regex(powerPattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            m_groundRegex = new Regex(groundPattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            m_termRefRegex = new Regex(termRefPattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        }

        private int PotentialPullResistorConnections(DeviceDescriptor device, NetDescriptor net)
        {
            if (!IsDeviceMatchForFilter(device, BuiltInFilterType.Resistor)
                && !IsDeviceMatchForFilter(device, BuiltInFilterType.ResistorPacks))
            {
                return 0;
            }

            var ncDevice = m_netClassesController.GetNCComponent(device);
            // A device with no net-classes component gives 0 because the comparison with true
            // fails.
            return ncDevice?.IsBomWithinPullResistorThreshold() == true
                ? ncDevice.Pins.Count(p => p.Net.Name == net.NetName)
                : 0;
        }

        private bool IsDeviceMatchForFilter(DeviceDescriptor device, BuiltInFilterType type)
        {
            // Fetches the built-in filter's pattern on every call, so the match follows the filter
            // controller's current pattern.
            return Regex.IsMatch(device.Reference, m_deviceFiltersController.GetBuiltInFilterRegex(type),
                                 RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        }

        private bool IsFitted(DeviceDescriptor device)
        {
            // A device counts as fitted unless the suggester marks it as unfitted.
            return !m_queryUnfittedDevice.IsSuggestedAsUnfitted(device);
        }

        private void CheckInitialised()
        {
            if(m_initialised)
            {
                return;
            }

            // The regexes are set before the component scan because the bias-resistor count uses
            // m_deviceRegex.
            SetRegexPatternsFromFilters();
            CheckComponentsInAllNets();
            m_initialised = true;
        }

        private void FiltersChanged_Update(object sender, EventArgs e)
        {
            // Rebuilds everything eagerly instead of clearing the flag, and recalculates the
            // linked sets last so they see the new caches.
            SetRegexPatternsFromFilters();
            CheckComponentsInAllNets();
            ReCalculateAllLinkedNets();
        }
    }
}
