/*
 * Runtime net built from an NCNet or NCSuperNet. Construction copies the name and control flags
 * and populates the pins. For super nets it also wraps each NCConnector. It then points every pin
 * back at this net, counts the output-capable grouped multicore pins on JTAG components, and
 * builds providers from the enabled constant providers. Logic blocks register through
 * AddLogicBlock. Setting or resetting an XJEase default edits the provider list and asks every
 * attached logic block to redetermine its preferences. Pin details are reported to a visitor,
 * grouped by member simple net when there is more than one. The type is serialised with protobuf
 * and keeps object references.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using ProtoBuf;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Runtime.Circuit
{
    [ProtoContract(AsReferenceDefault = true)]
    public class RTNet : RTNetBase
    {
        /// <summary>
        /// link to logic blocks that are connected to this net
        /// </summary>
        [ProtoMember(1, AsReference = true)]
        private readonly List<RTLogicBlock> m_logicBlocks = new List<RTLogicBlock>(0);

        /// <summary>
        /// This list stays null until the first enabled provider or a non-Unknown XJEase default
        /// arrives, so every reader checks for null first.
        /// </summary>
        [ProtoMember(2, AsReference = true)]
        private List<RTConstantProvider> m_constantProviders;

        [ProtoMember(3, AsReference = true)]
        private readonly List<RTConnector> m_connectors = new List<RTConnector>(0);

        [ProtoMember(4)]
        public readonly string Name;

        /// <summary>
        /// True if the net has pin with an interactive direction control component.
        /// </summary>
        [ProtoMember(5)]
        public readonly bool HasDirControlLogicBlocks;

        /// <summary>
        /// True if the net has pins with interactive enable component.
        /// </summary>
        [ProtoMember(6)]
        public readonly bool HasEnableControlLogicBlocks;

        /// <summary>
        /// Can be driven from a TRST net
        /// </summary>
        [ProtoMember(7)]
        public readonly bool IsJtagNet;

        public bool ACDCJtagDriveOK = false;

        public DriveValue NettestState;

        public bool ConstantValueOverridden;

        [ProtoMember(8)]
        public bool IsLogicNet { get; internal set; }

        /// <summary>
        /// A net counts as writeable directly as soon as it has at least one output pin.
        /// </summary>
        public bool IsWriteableDirectly => OutputPins.Count > 0;

        public IList<RTLogicBlock> LogicBlocks => m_logicBlocks.AsReadOnly();

        /// <summary>
        /// Distinct means that several pins on the same simple net yield that net only once.
        /// </summary>
        public IEnumerable<RTSimpleNet> SimpleNets => Pins.Select(p => p.SimpleNet).Distinct();

        public IList<RTConnector> Connectors => m_connectors.AsReadOnly();

        /// <summary>
        /// A TAP net counts as a TRST net only while it has a current driver.
        /// </summary>
        public bool IsTrstNet => Category == NetCategory.TapNet && CurrentDriver != null;

        /// <summary>
        /// It's ok to run with a safe generated bitstream if it was modified only by debug 
        /// constant value changes or constant value changes from XJEase (set when a new net default is set by XJEase).
        /// </summary>
        public bool SafeBitstreamModifiedByXJEaseConstant { get; set; }

        /// <summary>
        /// Only used for Deserialization
        /// </summary>
        private RTNet()
        {
        }

        public RTNet(NCNetBase ncNet, RTCircuit circuit, bool isJtagNet)
            : base(ncNet)
        {
            // Any other NCNetBase subtype is rejected before any state is set.
            if (!(ncNet is NCNet) && !(ncNet is NCSuperNet))
                throw new ArgumentException("RTNet can only be constructed from an NCNet or NCSuperNet");
            Name              = ncNet.Name;
            HasDirControlLogicBlocks = ncNet.HasDirControlLogicBlocks;
            HasEnableControlLogicBlocks = ncNet.HasEnableControlLogicBlocks;
            IsJtagNet = isJtagNet;
            // Pins are populated before the loop over m_pins below, which sets each pin's Net.
            PopulatePins(circuit, ncNet.AllConnectedPins);
            ACDCJtagDriveOK = false;
            if (ncNet is NCSuperNet superNet)
            {
                foreach (NCConnectionBase conn in superNet.Connectors)
                {
                    // Only super nets contribute connectors, and connection entries that are not
                    // NCConnector are skipped.
                    if (conn is NCConnector ncConnector)
                    {
                        m_connectors.Add(new RTConnector(ncConnector, circuit));
                    }
                }
            }
            foreach (IActivePin pin in m_pins)
            {
                pin.Net = this;
                if (pin.Component.IsJtagComponent)
                {
                    // The cast assumes that JTAG component pins are RTPin. Only MultiCoreAly pins
                    // whose grouped pin can output add to GroupedOutputPinCount.
                    RTPin rtPin = pin as RTPin;
                    if (rtPin.Type == NCPinType.MultiCoreAly && rtPin.GroupedPin.IsOutputCapable)
                        GroupedOutputPinCount++;
                }
            }
            PopulateConstantProviderCollection(ncNet, circuit);
        }

        private void PopulateConstantProviderCollection(NCNetBase ncNet, RTCircuit circuit)
        {
            foreach (ConstantProviderBase provider in ncNet.ConstantProviders)
            {
                // Disabled providers are skipped, and the list is created with capacity 1 only
                // when the first enabled provider appears.
                if (!provider.ConstantProviderIsDisabled)
                {
                    if (m_constantProviders == null)
                    {
                        m_constantProviders = new List<RTConstantProvider>(1);
                    }
                    RTConstantProvider rtProvider = new RTConstantProvider(provider, circuit);
                    m_constantProviders.Add(rtProvider);
                }
            }
        }

        /// <summary>
        /// Set a default value for net as per request from XJEase.
        /// </summary>
        /// <param name="provider">Value and Pin required. If the value is 'Unknown' the priority should be
        /// 'NCNetDefaultState'</param>
        public void SetDefaultFromXJEase(RTConstantProvider provider)
        {
            // The checks run in order and each one throws before any state changes. Nets whose
            // constant comes from the TRST category are refused first, then supply or ground
            // conflicts, then TAP conflicts, and finally any provider whose priority is not
            // NCNetDefaultState.
            if (ConstantValueSourcePriority == ConstProviderPriority.TRSTNetCategory)
            {
                throw new InvalidOperationException("Cannot override TRST Constant value");
            }
            if (DefaultValueConflictsWithNet(provider.Value))
            {
                throw new InvalidOperationException(
                    $"Cannot set default on {DisplayName} to {provider.Value} as the net is classified as {Category.GetOutputFormat()}");
            }
            if (ConflictsWithTapNet(provider.Value))
            {
                throw new InvalidOperationException($"Cannot set default on {DisplayName} as it is {Category.GetOutputFormat()}");
            }
            if (provider.Priority != ConstProviderPriority.NCNetDefaultState)
            {
                throw new InvalidOperationException("Default value must be set from XJEase");
            }
            // Dropping earlier NCNetDefaultState providers keeps only the newest XJEase default in
            // the list.
            m_constantProviders?.RemoveAll(p => p.Priority == ConstProviderPriority.NCNetDefaultState);
            ConstantValue               = provider.Value;
            // A value of Unknown clears the default. For example, Unknown leaves ConstantValue as
            // Unknown, sets the priority to DefaultForNet and adds no provider, while One sets the
            // priority to NCNetDefaultState and adds the provider.
            ConstantValueSourcePriority = provider.Value == DriveValue.Unknown ? ConstProviderPriority.DefaultForNet :
                                          ConstProviderPriority.NCNetDefaultState;
            if (provider.Value != DriveValue.Unknown)
            {
                if (m_constantProviders == null)
                {
                    m_constantProviders = new List<RTConstantProvider>(1);
                }
                m_constantProviders.Add(provider);
            }
            // Logic blocks on this net must recompute their preferences once the constant has
            // changed.
            foreach (RTLogicBlock logicBlock in m_logicBlocks)
            {
                logicBlock.DeterminePreferences();
            }
            SafeBitstreamModifiedByXJEaseConstant = true;
        }

        private bool DefaultValueConflictsWithNet(DriveValue value)
        {
            // Examples: Zero on a PositiveSupplyNet conflicts, and One on a GroundNet conflicts.
            // Any other category or value passes.
            return (Category == NetCategory.PositiveSupplyNet && value == DriveValue.Zero) ||
                   (Category == NetCategory.GroundNet && value == DriveValue.One);
        }

        private bool ConflictsWithTapNet(DriveValue value)
        {

            // Non-TAP nets never conflict. On a TAP net, HighImpedance and Unknown are allowed,
            // One is allowed only if some pin is of type Trst, and every other value conflicts.
            if (Category != NetCategory.TapNet)
                return false;
            if (value == DriveValue.HighImpedance || value == DriveValue.Unknown)
                return false;
            if (value == DriveValue.One)
            {
                if (Pins.Any(p => (p is RTPin rtPin) && rtPin.Type == NCPinType.Trst))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Remove XJEase constants and any affected by TRST.
        /// </summary>
        public void ResetDefaultToConstantValue()
        {
            // Nets whose constant comes from the TRST category are left untouched.
            if (ConstantValueSourcePriority == ConstProviderPriority.TRSTNetCategory)
                return;
            // The XJEase providers are removed before the TRST constants are reset, and logic
            // block preferences are refreshed afterwards.
            m_constantProviders?.RemoveAll(p => p.Priority == ConstProviderPriority.NCNetDefaultState);
            ResetTrstConstants();
            foreach (RTLogicBlock logicBlock in m_logicBlocks)
            {
                logicBlock.DeterminePreferences();
            }
            SafeBitstreamModifiedByXJEaseConstant = true;
        }

        internal override IEnumerable<RTNet> GetBiasTerminationNets()
        {
            // Yields at most one net, and none when RefTerminatedTo is null.
            if (RefTerminatedTo != null)
                yield return RefTerminatedTo;
        }

        /// <summary>
        /// Add a logic block to this net. Should only be called from RTLogicBlock constructor.
        /// </summary>
        /// <param name="b"></param>
        internal void AddLogicBlock(RTLogicBlock b)
        {
            m_logicBlocks.Add(b);
        }

        /// <summary>
        /// Remove a reference to a logic block. Used when we invalidate a net which no longer requires a logic block
        /// </summary>
        /// <param name="logicBlock"></param>
        internal void RemoveLogicBlock(RTLogicBlock logicBlock)
        {
            m_logicBlocks.Remove(logicBlock);
        }

        public IEnumerable<string> FormattedConstantProviders(string jtagPinName)
        {
            // Returns nothing when there are no providers or the net's constant is Unknown, even
            // if some providers exist.
            if (m_constantProviders == null || ConstantValue == DriveValue.Unknown)
                return Array.Empty<string>();
            var result = new List<string>(m_constantProviders.Count);

            foreach (RTConstantProvider provider in m_constantProviders)
            {
                if (!provider.Enabled)
                    continue;
                // HighImpedance providers are shown as "disable" and every other value as
                // "enable". With a JTAG pin name the format is "<pin>(<jtagPinName>) - <val>",
                // otherwise "<pin> - <val>".
                string val = provider.Value == DriveValue.HighImpedance ? "disable" : "enable";
                string rs = jtagPinName == null
                                ? string.Format("{0} - {1}", provider.Pin.DisplayName, val)
                                : string.Format("{0}({1}) - {2}", provider.Pin.DisplayName, jtagPinName, val);
                result.Add(rs);
            }
            return result;
        }

        public override void OutputNetInformation(INetOutputVisitor visitor, bool reduceTestFixtureData)
        {
            // Hidden-board pins are left out of the grouping. When only one simple net remains,
            // all Pins are passed on and the hidden ones are skipped again per pin.
            var pinsByMainNet =
                Pins.Where(p => p.Component.Board.Type != BoardType.Hidden).GroupBy(p => p.SimpleNet);
            if (pinsByMainNet.Count() == 1)
            {
                OutputPinsInformation(visitor, Pins, reduceTestFixtureData);
                return;
            }

            // With several member nets, each group is wrapped in a StartMemberNet/EndMemberNet
            // pair in NetComparer order.
            var memberNets = pinsByMainNet.OrderBy(g => g.Key, (IComparer<RTSimpleNet>)NetComparer.Instance);
            foreach (var netGroup in memberNets)
            {
                visitor.StartMemberNet(netGroup.Key.DisplayName);
                OutputPinsInformation(visitor, netGroup, reduceTestFixtureData);
                visitor.EndMemberNet();
            }
        }

        private static void OutputPinsInformation(INetOutputVisitor visitor, IEnumerable<IActivePin> pins, bool reduceTestFixtureData)
        {
            // Pins are listed by component and then by pin number.
            var pinsOrdered = pins.OrderBy(p => p.Component, RTComponentComparer.Instance).
                ThenBy(p => p.PinNum, PinComparer.Instance);
            
            // First throws on an empty sequence. The first pin's Net supplies the combined pin
            // list, so the reduction decision is made for the whole net and not just this member
            // group.
            var referencePin = pins.First();
            ReadOnlyCollection<IActivePin> conbinedNetPins = referencePin.Net.Pins;
            // Reduce test fixture data. Yes, this does miss security-sensitive pins on normal boards that are connected to test fixtures, 
            // but it'll do the job for now.
            bool performReduction = reduceTestFixtureData && 
                                    conbinedNetPins.Any(p => p.Component.Board.Type == BoardType.TestFixture && p.IsInterBoardConnectorPin);

            foreach (var p in pinsOrdered)
            {
                string logicalName = null;
                NCCompType compType = p.Component.Type;
                string outputDescription = p.IsAcPin
                                               ? $"AC {compType.GetReportOutputDescription()}"
                                               : compType.GetReportOutputDescription();
                
                // When reduction applies, test fixture pins that are not inter-board connector
                // pins are omitted.
                if (performReduction && p.Component.Board.Type == BoardType.TestFixture && !p.IsInterBoardConnectorPin)
                    continue;
                if (p.Component.Board.Type == BoardType.Hidden)
                    continue;
                
                string extraInfo = "";
                if (compType.IsJtagComponent())
                {
                    RTPin rtPin = p as RTPin;
                    // For multicore JTAG components the core pin's scan cells are shown when
                    // GetMcdCorePin returns one, otherwise the pin itself is used.
                    if (rtPin.Component.Type.IsMulticoreJtagComponent())
                    {
                        rtPin = rtPin.GetMcdCorePin() ?? rtPin;
                    }
                    StringBuilder sb = new StringBuilder();
                    // A missing scan cell prints as "-". DD marks the net's current driver pin and
                    // DI its current input pin.
                    sb.AppendFormat("O = {0}, I = {1}, C = {2} (disable = {3})", FormatScanCell(rtPin.ScanCellO),
                                    FormatScanCell(rtPin.ScanCellI), FormatScanCell(rtPin.ScanCellC),
                                    rtPin.ScanCellO == null ? "-" : rtPin.ScanCellO.DisableValue.ToString());
                    if (rtPin.Net.CurrentDriver != null && rtPin.Net.CurrentDriver.Pin == p) sb.Append(" DD");
                    if (rtPin.Net.CurrentInput != null && rtPin.Net.CurrentInput.Pin == p) sb.Append(" DI");
                    extraInfo = sb.ToString();
                    logicalName = rtPin.Name;
                }
                visitor.VisitPin(p.DisplayName, p.ToDescriptor(), logicalName, outputDescription, extraInfo);
            }
        }


        public IEnumerable<RTNetDriver> UnexpectedlyEnabledDrivers
        {
            get
            {
                var result = new List<RTNetDriver>();
                // Saved drivers are checked as well as the active ones, and the current driver is
                // never reported.
                foreach (RTNetDriver driver in NetDrivers.Concat(LockedOutDrivers))
                {
                    if (CurrentDriver == driver)
                        continue;
                    if (driver.IsPin)
                    {
                        // A pin driver is reported only when it is both output-ready and enabled.
                        if (driver.Pin.IsOutputReady && driver.Pin.IsEnabled)
                            result.Add(driver);
                        continue;
                    }
                    // must be a Block driver
                    RTLogicBlockNode node = driver.Block.GetRTNode(this);
                    TTPinVal val = driver.Block.CurrentNodeStates[node.NodeIndex];
                    if (val.IsActiveOutput())
                        result.Add(driver);
                    // if we're reading from this node then the net will be brought up but this one will
                    // remain at high impedance. Testing doesn't like this
                }
                return result;
            }
        }

        /// <summary>
        /// No lock out for TAP but it can still have unexpectedly active drivers.
        /// </summary>
        private IEnumerable<RTNetDriver> LockedOutDrivers => SavedNetDrivers ?? Enumerable.Empty<RTNetDriver>();

        private static string FormatScanCell(RTCell cell)
        {
            // Prints the scan cell's index, or "-" when the pin has no such cell.
            return cell == null ? "-" : cell.Index.ToString();
        }

        public override string ToString()
        {
            return DisplayName;
        }
        
        public override RTNetLink RTNetLink => new RTNetLink(this);
    }
}
