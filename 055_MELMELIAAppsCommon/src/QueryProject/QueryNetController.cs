/*
 * Answers questions about single nets of the loaded circuit, each net given as a NetDescriptor.
 * Nearly every method looks the net up through the net classes controller and reads the resulting
 * NCNet: its super or coupled net, connected pins, category, constant value, pull connectors,
 * access and logic blocks. Board-wide lists come from the device controller's AllBoards instead.
 * Most methods answer false, empty or the given net itself when the lookup gives null. No state is
 * kept between calls beyond the three injected services, so the methods can be called in any
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.AppsCommon.QueryProject
{
    /// <summary>
    /// Registered once per project; the fields only hold the injected services, so one shared
    /// instance carries no per-query state.
    /// </summary>
    [Lifetime(Lifetime.Singleton, LifetimeScope.Project)]
    public class QueryNetController : IQueryNetController
    {
        private readonly INetClassesController m_netClassesController;
        private readonly IQueryDeviceController m_deviceController;
        private readonly IDisplayNameService m_displayNameService;

        public QueryNetController(INetClassesController netClassesController,
            IQueryDeviceController deviceController,
            IDisplayNameService displayNameService)
        {
            m_netClassesController = netClassesController;
            m_deviceController = deviceController;
            m_displayNameService = displayNameService;
        }

        /// <summary>
        /// Boards without an NCBoard add nothing, and OfType drops any net whose ToDescriptor gives
        /// null. ToList makes the result a snapshot taken at call time.
        /// </summary>
        public IEnumerable<NetDescriptor> GetNetsInCircuit()
        {
            return m_deviceController.AllBoards
                .Where(board => board.NCBoard != null)
                .SelectMany(
                    board => board.NCBoard.Nets,
                    (board, net) => net.ToDescriptor())
                .OfType<NetDescriptor>()
                .ToList();
        }

        public bool NetExistsInCircuit(NetDescriptor net)
        {
            return m_netClassesController.GetNCNet(net) != null;
        }

        public string DisplayName(NetDescriptor net)
        {
            return m_displayNameService.DisplayName(net);
        }

        /// <summary>
        /// The NetRef is built from the descriptor's names before any lookup, so it is returned
        /// even when no board matches or Resolve fails. A failure is only logged. The board is the
        /// first one whose Name equals the descriptor's BoardName.
        /// </summary>
        public NetRef ToNetRef(NetDescriptor net)
        {
            var ncNet = new NetRef(net.BoardName, net.NetName);
            var board = m_deviceController.AllBoards.FirstOrDefault(b => b.Name == net.BoardName);
            if (board?.NCBoard != null)
            {
                // Like GetNetsInCircuit, a board without an NCBoard is skipped, so the NetRef
                // stays unresolved.
                var error = ncNet.Resolve(board.NCBoard.Circuit, board.NCBoard);
                if (error != null)
                    OutputSource.Log.WriteLine("Resolve of {0} ToNetRef failed: {1}", net, error.Message);
            }
            return ncNet;
        }

        /// <summary>
        /// An unknown net counts as not coupled.
        /// </summary>
        public bool IsCoupledNet(NetDescriptor net)
        {
            var ncNet = m_netClassesController.GetNCNet(net);
            if (ncNet == null) return false;
            return ncNet.CoupledNet != null;
        }

        /// <summary>
        /// Nets on multicore device boards are left out of the result. The query is lazy, so
        /// MemberNets is read when the caller enumerates, not when this returns.
        /// </summary>
        public IEnumerable<NetDescriptor> CoupledMemberNets(NetDescriptor net)
        {
            var ncNet = m_netClassesController.GetNCNet(net);
            if (ncNet == null) return Enumerable.Empty<NetDescriptor>();
            var coupledNet = m_netClassesController.GetNCNet(net).CoupledNet;
            if (coupledNet == null) return Enumerable.Empty<NetDescriptor>();
            return coupledNet.MemberNets
                .Where(n => n.Board.Type != BoardType.MulticoreDevice)
                .Select(n => n.ToDescriptor())
                .OfType<NetDescriptor>();
        }

        /// <summary>
        /// A net that is its own SuperNet, or is unknown, yields just the given descriptor, so
        /// callers always get at least one net. Otherwise the super net's members are returned,
        /// leaving out multicore device boards.
        /// </summary>
        public IEnumerable<NetDescriptor> MemberNets(NetDescriptor net)
        {
            var ncNet = m_netClassesController.GetNCNet(net);
            if (ncNet == null || ncNet == ncNet.SuperNet)
                return new[] { net };
            var superNet = ncNet.SuperNet as NCSuperNet;
            return superNet
                .MemberNets
                .Where(n => n.Board.Type != BoardType.MulticoreDevice)
                .Select(n => n.ToDescriptor())
                .OfType<NetDescriptor>();
        }

        /// <summary>
        /// Unlike AllConnectedPins, no multicore filter is applied here.
        /// </summary>
        public IEnumerable<PinDescriptor> DirectlyConnectedPins(NetDescriptor net)
        {
            var ncNet = m_netClassesController.GetNCNet(net);
            if (ncNet == null) return Enumerable.Empty<PinDescriptor>();
            return ncNet.DirectlyConnectedPins.Select(p => p.ToDescriptor());
        }

        /// <summary>
        /// Pins whose component sits on a multicore device board are dropped.
        /// </summary>
        public IEnumerable<PinDescriptor> AllConnectedPins(NetDescriptor net)
        {
            var ncNet = m_netClassesController.GetNCNet(net);
            if (ncNet == null) return Enumerable.Empty<PinDescriptor>();
            return ncNet.AllConnectedPins
                .Where(p => p.Component.Board.Type != BoardType.MulticoreDevice)
                .Select(p => p.ToDescriptor());
        }

        /// <summary>
        /// Union merges input and output pins and drops duplicates, so a pin listed as both is
        /// reported once. Only pins on JTAG components are kept.
        /// </summary>
        public IEnumerable<PinDescriptor> ConnectedJtagPins(NetDescriptor net)
        {
            var ncNet = m_netClassesController.GetNCNet(net);
            if (ncNet == null) return Enumerable.Empty<PinDescriptor>();

            return ncNet.ConnectedInputPins
                .Union(ncNet.ConnectedOutputPins)
                .Where(pin => pin.Component.IsJtagComponent)
                .Select(pin => pin.ToDescriptor());
        }

        /// <summary>
        /// If either net is unknown the answer is false, even when both descriptors are equal.
        /// </summary>
        public bool SameSuperNet(NetDescriptor descriptorA,
            NetDescriptor descriptorB)
        {
            var ncNetA = m_netClassesController.GetNCNet(descriptorA);
            var ncNetB = m_netClassesController.GetNCNet(descriptorB);
            if (ncNetA == null || ncNetB == null)
                return false;
            return ncNetA.SuperNet == ncNetB.SuperNet;
        }

        /// <summary>
        /// Picks the first description that applies: the category if the net is categorised, then
        /// read/write access, then accessibility. A category description "xyz" comes back as "Xyz".
        /// </summary>
        public string GetCategoryDescription(NetDescriptor descriptor)
        {
            var ncNet = m_netClassesController.GetNCNet(descriptor);
            if (ncNet == null)
                return "";

            if (ncNet.IsCategorised)
            {
                var str = ncNet.Category.GetDescription();
                return $"{char.ToUpper(str[0])}" + str.Substring(1);
            }

            // Access values above Unknown count as access. Read only gives "Read", write only
            // gives "Write", both give "Read + Write".
            var isRead = NetAccess(descriptor).ReadAccess > Access.Unknown;
            var isWrite = NetAccess(descriptor).WriteAccess > Access.Unknown;
            if (isRead || isWrite)
            {
                return $@"{(isRead ? "Read" : "")}{(isRead && isWrite ? " + " : "")}{(isWrite ? "Write" : "")}";
            }

            return ncNet.Accessibility.GetDescription();
        }

        /// <summary>
        /// Reads each board's own PowerNets list rather than NCNet data, so boards without an
        /// NCBoard still contribute. The result is evaluated lazily.
        /// </summary>
        public IEnumerable<NetDescriptor> GetAssignedPowerNets(PowerNetType type)
        {
            return m_deviceController.AllBoards
                .SelectMany(brd => brd.PowerNets, (brd, net) => new { brd, net })
                .Where(a => a.net.Type == type)
                .Select(a => new NetDescriptor(a.brd.Name, a.net.Name));
        }

        public bool IsNetCategory(NetDescriptor descriptor, NetCategory type)
        {
            var ncNet = m_netClassesController.GetNCNet(descriptor);
            return ncNet != null && ncNet.Category == type;
        }

        /// <summary>
        /// True only when at least two members remain after dropping multicore device boards. A
        /// super net with one ordinary member and one multicore member gives false.
        /// </summary>
        public bool IsPartOfSuperNet(NetDescriptor descriptor)
        {
            var ncNet = m_netClassesController.GetNCNet(descriptor);
            if (ncNet == null)
                return false;
            var superNet = ncNet.SuperNet as NCSuperNet;
            if (superNet == null)
                return false;
            var memberNets = superNet.MemberNets.Where(n => n.Board.Type != BoardType.MulticoreDevice);
            if (memberNets.AtLeast(2))
                return true;
            return false;
        }

        /// <summary>
        /// Unlike the other predicates, an unknown net answers true here.
        /// </summary>
        public bool IsUnassigned(NetDescriptor descriptor)
        {
            var ncNet = m_netClassesController.GetNCNet(descriptor);
            if (ncNet == null)
                return true;
            return !ncNet.IsCategorised;
        }

        /// <summary>
        /// Only enabled providers are compared, each against the first. Values A, A, B return true
        /// at the third provider. Fewer than two providers can never conflict.
        /// </summary>
        public bool ConflictingConstantValues(NetDescriptor descriptor)
        {
            var constProviders = NetConstantProviders(descriptor).ToList();
            if (constProviders.Count < 2) return false;
            var constValue = constProviders[0].ConstantValue;
            for (int i = 1; i < constProviders.Count; i++)
            {
                if (constValue != constProviders[i].ConstantValue)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a short label and sets extendedText to a longer version. extendedText is cleared
        /// first, so every path that does not set it leaves it empty.
        /// </summary>
        public string GetConstantValueDescription(NetDescriptor descriptor, out string extendedText)
        {
            extendedText = string.Empty;

            var ncNet = m_netClassesController.GetNCNet(descriptor);
            if (ncNet == null || !ncNet.IsConstantNet)
                return string.Empty;

            // DontTouch is checked before explicit exclusion and before conflicts, so a net that
            // matches several cases reports the first one.
            if (ncNet.DontTouch)
            {
                extendedText = "Excluded (The net is connected to an uncategorised device)";
                return "Excluded";
            }

            if (ncNet.ConstantValue == DriveValue.Excluded &&
                ncNet.ConstantValueSourcePriority == ConstProviderPriority.Explicit)
            {
                extendedText = "Excluded (The net is connected to an excluded device)";
                return "Excluded";
            }

            // With conflicting providers the label is still the net's resolved ConstantValue, and
            // extendedText adds "Multiple".
            if (ConflictingConstantValues(descriptor))
            {
                var driveValue = EnumStringAttribute.ToString(ncNet.ConstantValue);
                extendedText = $"Multiple (set to {driveValue})";
                return driveValue;
            }

            if (ncNet.IsConstantNet)
                return EnumStringAttribute.ToString(ncNet.ConstantValue);

            return string.Empty;
        }

        /// <summary>
        /// One description per pull connector, joined with "; ". Connectors that give an empty
        /// description are dropped. Unknown nets and 5V or 3V3 power nets give "".
        /// </summary>
        public string GetPullDescription(NetDescriptor descriptor)
        {
            var ncNet = m_netClassesController.GetNCNet(descriptor);
            if (!IsNetPulled(ncNet)) return "";
            var descriptions = ncNet.PullConnectors
                .Select(pcon => GetDescriptionForPullConnector(pcon, ncNet))
                .Where(x => !string.IsNullOrEmpty(x));
            return string.Join("; ", descriptions);
        }

        /// <summary>
        /// The null check comes before IsPowerNet is called, so the local function never reads a
        /// null net.
        /// </summary>
        private static bool IsNetPulled(NCNet ncNet)
        {
            bool IsPowerNet()
            {
                return ncNet.Category == NetCategory.Power5V ||
                    ncNet.Category == NetCategory.Power3V3;
            }
            if (ncNet == null) return false;
            return ncNet.PullCount > 0 && !IsPowerNet();
        }

        /// <summary>
        /// Only PDD connectors are described. The pin on this net is found first, and the net on
        /// the connector's other pin sets the direction: Power5V gives "Up", every other category,
        /// 3V3 included, gives "Down".
        /// </summary>
        private static string GetDescriptionForPullConnector(NCPullConnector pcon, NCNet ncNet)
        {
            if (pcon == null || !pcon.IsPddConnector) return "";
            var pin = pcon.Pins.FirstOrDefault(p => p.Net == ncNet);
            if (pin == null) return "";
            var otherPin = pcon.OtherPin(pin);
            var net1 = pin.Net;
            var net2 = otherPin.Net;
            var dirStr = net2.Category == NetCategory.Power5V ? "Up" : "Down";
            var net1Str = net1.DisplayName;
            var net2Str = net2.DisplayName;
            var devStr = otherPin.Component.DisplayName;
            // For example: "Up from net A to net B via R1", with the other pin's component named
            // last.
            return $"{dirStr} from net {net1Str} to net {net2Str} via {devStr}";
        }

        /// <summary>
        /// A new AccessHelper is made on each call. Unknown nets get Unknown for both read and
        /// write.
        /// </summary>
        public NetAccess NetAccess(NetDescriptor descriptor)
        {
            var net = m_netClassesController.GetNCNet(descriptor);
            if (net != null)
            {
                var accessHelper = new AccessHelper();
                return accessHelper.NetAccess(net);
            }
            return new NetAccess(Access.Unknown, Access.Unknown);
        }

        /// <summary>
        /// At most one warning is added. It is added when a logic block of the net is incomplete
        /// and has no top blocks, or is incomplete with an incomplete top block. An incomplete
        /// block whose top blocks are all complete raises nothing.
        /// </summary>
        public List<string> GetExplorerWarnings(NetDescriptor descriptor)
        {
            var warnings = new List<string>();
            var net = m_netClassesController.GetNCNet(descriptor);
            if (net != null)
            {
                var incompleteBlock = false;
                foreach (var pair in net.LogicBlocks)
                {
                    // Stops the outer loop once the inner loop has found an incomplete top block.
                    if (incompleteBlock) break;

                    if (pair.Key.BlockComplete) continue;
                    if (pair.Key.TopBlocks.Count() == 0)
                    {
                        incompleteBlock = true;
                        break;
                    }

                    foreach (var block in pair.Key.TopBlocks)
                    {
                        if (!block.BlockComplete)
                        {
                            incompleteBlock = true;
                            break;
                        }
                    }
                }

                if (incompleteBlock)
                {
                    warnings.Add(
                        "There is an error with logic blocks attached to this net. JTAG Access may not be correct.");
                }
            }
            return warnings;
        }

        /// <summary>
        /// Only coupled nets get text. Every pin of every member of the coupled net is walked, and
        /// AC pins are sorted into three lists. Each non-empty list becomes one sentence, and the
        /// sentences are joined by ". ".
        /// </summary>
        public string GetDot6Info(NetDescriptor desc)
        {
            var dot6Info = string.Empty;
            var net = m_netClassesController.GetNCNet(desc);

            if (net == null ||
                net.CoupledNet == null)
            {
                return dot6Info;
            }

            // The lists are not de-duplicated, so a net can appear twice and can make the label
            // plural. Two read-by nets B and A give "Differentially read by nets A, B".
            var acReadByPinNetList = new List<NCNetBase>();
            var acDrivenByPinNetList = new List<NCNetBase>();
            var acDrivesPinNetList = new List<NCNetBase>();

            var coupledNet = net.CoupledNet;
            foreach (var member_net in coupledNet.MemberNets)
            {
                foreach (var pin in member_net.AllConnectedPins)
                {
                    if (pin.IsACPin)
                    {   // this is a differential pin
                        if (pin.ScanCellI != null)
                        {   // this pin drives a ScanCell
                            acReadByPinNetList.Add(pin.DisplayNet);
                        }

                        if (pin.GroupedPin?.ScanCellI != null)
                        {   // this pin drives a ScanCell
                            acReadByPinNetList.Add(pin.GroupedPin.DisplayNet);
                        }

                        // A DriveOnly pin records its grouped pin's net when that grouped pin has
                        // an output scan cell. Any other AC pin with a grouped pin and its own
                        // output scan cell records both nets.
                        if (pin.Type == NCPinType.DriveOnly)
                        {
                            if (pin.GroupedPin.ScanCellO != null)
                                acDrivenByPinNetList.Add(pin.GroupedPin.DisplayNet);
                        }
                        else if (pin.GroupedPin != null)
                        {
                            if (pin.ScanCellO != null)
                            {
                                acDrivesPinNetList.Add(pin.DisplayNet);
                                acDrivesPinNetList.Add(pin.GroupedPin.DisplayNet);
                            }
                        }
                    }
                }
            }

            // Each list is sorted by DisplayName before joining, so the output does not depend on
            // pin order.
            if (acReadByPinNetList.Count > 0)
            {
                string nets = string.Join(", ",
                    acReadByPinNetList
                        .OrderBy(p => p.DisplayName)
                        .Select(p => p.DisplayName)
                        .ToArray());

                dot6Info = string.Format("Differentially read by net{0} {1}", acReadByPinNetList.Count > 1 ? "s" : "",
                    nets);
            }

            if (acDrivenByPinNetList.Count > 0)
            {
                // The separator is added only when an earlier sentence exists, so the text never
                // starts with ". ".
                if (!string.IsNullOrEmpty(dot6Info))
                    dot6Info += ". ";

                string nets = string.Join(", ",
                    acDrivenByPinNetList
                        .OrderBy(p => p.DisplayName)
                        .Select(p => p.DisplayName)
                        .ToArray());

                dot6Info += string.Format("Differentially driven by net{0} {1}",
                    acDrivenByPinNetList.Count > 1 ? "s" : "", nets);
            }

            if (acDrivesPinNetList.Count > 0)
            {
                if (!string.IsNullOrEmpty(dot6Info))
                    dot6Info += ". ";

                string nets = string.Join(", ",
                    acDrivesPinNetList
                        .OrderBy(p => p.DisplayName)
                        .Select(p => p.DisplayName)
                        .ToArray());

                dot6Info += string.Format("Differentially drives net{0} {1}",
                    acDrivesPinNetList.Count > 1 ? "s" : "", nets);
            }

            return dot6Info;
        }

        /// <summary>
        /// Disabled providers are left out. An unknown net gives an empty sequence rather than
        /// null.
        /// </summary>
        IEnumerable<ConstantProviderBase> NetConstantProviders(NetDescriptor descriptor)
        {
            var ncNet = m_netClassesController.GetNCNet(descriptor);
            if (ncNet != null)
                return ncNet.ConstantProviders.Where(cp => !cp.ConstantProviderIsDisabled);
            return Enumerable.Empty<ConstantProviderBase>();
        }

        /// <summary>
        /// As an iterator, this looks the net up only when the caller enumerates. Each bias
        /// termination connector of the super net yields the name of its far end: To when From lies
        /// in this super net, otherwise From.
        /// </summary>
        public IEnumerable<string> TerminatedReferenceNets(NetDescriptor descriptor)
        {
            var ncNet = m_netClassesController.GetNCNet(descriptor);
            if (ncNet != null)
            {
                var superNet = ncNet.SuperNet;
                foreach (var biasTermConnector in superNet.BiasTermConnectors)
                {
                    if (biasTermConnector.From.Net.SuperNet == superNet)
                    {
                        yield return biasTermConnector.To.Net.DisplayName;
                    }
                    else
                    {
                        yield return biasTermConnector.From.Net.DisplayName;
                    }
                }
            }
        }

        /// <summary>
        /// An unknown net answers false.
        /// </summary>
        public bool CategorySetExternally(NetDescriptor descriptor)
        {
            var ncNet = m_netClassesController.GetNCNet(descriptor);
            return ncNet != null && ncNet.NetCategorySetExternally;
        }

        /// <summary>
        /// Unknown nets answer false rather than throwing.
        /// </summary>
        public bool IsOnMulticoreDevice(NetDescriptor descriptor)
        {
            var net = m_netClassesController.GetNCNet(descriptor);
            if (net == null)
                return false;

            return net.Board.Type == BoardType.MulticoreDevice;
        }
    }
}
