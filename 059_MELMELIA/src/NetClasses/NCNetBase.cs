/*
 * Models a board net and the checks that decide how boundary scan can drive it, read it or hold it
 * constant. Most of a net's state lives on its supernet: category, accessibility, default driver
 * and input, constant value, float value and default device. Member nets read and write that state
 * through SuperNet, so every net in a group sees one value. The nested NCNetBaseCheck subclasses
 * validate pulls, terminations, categories and default devices, and report errors and warnings to
 * attached observers. DefaultDriverAndConstantNetCheck resolves the constant value first, then
 * sorts candidate pins and logic blocks into a DefaultDriverDecisionHelper and applies the top
 * driver, and finally ranks candidate inputs. Changing a driver, category or accessibility reruns
 * the driver check on nets reached through logic blocks, either at once or through a
 * PendingChecksCollection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ExternalHardware;

namespace MELMELIA.NetClasses
{
	/// <summary>
	/// Abstract base shared by the concrete net kinds that SwitchType dispatches on: NCNet,
	/// NCSuperNet and NCCoupledNet. The constructor registers the per-net checks. CompareTo orders
	/// nets by Key.
	/// </summary>
	public abstract class NCNetBase : ILogicBlockNode, 
                                      IComparable< ILogicBlockNode >, 
                                      IErrorAndWarningObservable, IHasKey

	{
		#region Protected Classes
		
		/// <summary>
		/// Orders candidate driver pins by their component's BSDL data. A pin whose component has
		/// no BSDL file name sorts after the other pins. Among the rest, a pin whose BSDL
		/// instruction list contains CLAMP sorts after one whose list lacks it. For example,
		/// sorting [pinA with CLAMP, pinB without] gives [pinB, pinA]. List.Sort is not stable, so
		/// pins that compare equal keep no guaranteed relative order.
		/// </summary>
		internal class AvoidClampDevicesComparer : IComparer<NCPin>
        {
            /// <summary>
            /// The comparer holds no state, so one shared instance serves every sort in this file.
            /// </summary>
            public static AvoidClampDevicesComparer Instance { get; } = new AvoidClampDevicesComparer();

            #region IComparer<NCPin> Members

            public int Compare(NCPin x, NCPin y)
            {
                if (String.IsNullOrEmpty(x.Component.Bsdl.Filename))
                {
                    return 1;
                }
                else if (String.IsNullOrEmpty(y.Component.Bsdl.Filename))
                {
                    return -1;
                }
                else if ((x.Component.Bsdl.Instructions.Contains("CLAMP")) && (!y.Component.Bsdl.Instructions.Contains("CLAMP")))
                {
                    return 1;
                }
                else if ((y.Component.Bsdl.Instructions.Contains("CLAMP")) && (!x.Component.Bsdl.Instructions.Contains("CLAMP")))
                {
                    return -1;
                }
                return 0;
            }

            #endregion
        }
        /// <summary>
        /// Warns about each connected pin whose compliance value is High or Low when its net is not
        /// held at that level. High needs the pin's supernet to be power, or the net to float
        /// through a pull-up. Low needs ground or a pull-down. Pins whose compliance value is
        /// DriveValue.Invalid are skipped. The check only raises warnings and returns true on every
        /// path, so it never fails a check run.
        /// </summary>
        internal class CompliancePinsCheck : NCNetBaseCheck
        {
            public CompliancePinsCheck(NCNetBase parent) : base(parent) { }
            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
            {
                return DoCheck();
            }
            protected internal override bool DoCheck()
            {
                // Compliance pins are collected lazily from AllConnectedPins and filtered again on
                // each enumeration. Only High and Low are tested below; any other valid drive
                // value produces no warning.
                IEnumerable<NCPin> compliancePins = m_net.AllConnectedPins.Where(p => p.ComplianceValue != DriveValue.Invalid);
                foreach (NCPin pin in compliancePins)
                {
                    if (pin.ComplianceValue == DriveValue.High && pin.Net.SuperNet.Category != NetCategory.Power && pin.Net.FloatValue != FloatValue.Pullup)
                    {
                        AddWarning(WarningId.CompliancePinNotEnforced, pin.Component, pin.ToLink(), "High", "power");
                    }
                    else if (pin.ComplianceValue == DriveValue.Low && pin.Net.SuperNet.Category != NetCategory.Ground && pin.Net.FloatValue != FloatValue.Pulldown)
                    {
                        AddWarning(WarningId.CompliancePinNotEnforced, pin.Component, pin.ToLink(), "Low", "ground");
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Runs on a supernet and fails when its member nets include both an underlying power net
        /// and an underlying ground net, meaning the linking joins the two. The error lists the pin
        /// route between them so the user can see which connections link them.
        /// </summary>
        internal class ConflictingCategoriesCheck : NCNetBaseCheck
        {
            internal ConflictingCategoriesCheck(NCSuperNet net) : base(net) { }
            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
            {
                return DoCheck();
            }
            protected internal override bool DoCheck()
            {
                NCSuperNet superNet = m_net as NCSuperNet;
                // UnderlyingCategory is used rather than Category, because Category on a member
                // net reads the supernet's single value and so could never show power and ground
                // at once.
                bool powerAndGround = superNet.MemberNets.Any(n => n.UnderlyingCategory == NetCategory.Power) &&
                                      superNet.MemberNets.Any(n => n.UnderlyingCategory == NetCategory.Ground);
                if (!powerAndGround)
                {
                    return true;
                }

                List<NCPin> route = new List<NCPin>();
                // First() requires each of these member nets to have at least one directly
                // connected pin. The first pin of the first power member and the first pin of the
                // first ground member become the two ends of the route.
                NCPin powerPin = superNet.MemberNets.First(n => n.UnderlyingCategory == NetCategory.Power).DirectlyConnectedPins.First();
                NCPin groundPin = superNet.MemberNets.First(n => n.UnderlyingCategory == NetCategory.Ground).DirectlyConnectedPins.First();
                // The route list is seeded with the power pin, and NCCircuit.FindRoute is given
                // the ground pin as its target. The message prints the list as it stands after
                // that call, joined with "-->".
                route.Add(powerPin);
                NCCircuit.FindRoute(route, groundPin);

                FormattableString message = FormattableMessage.Construct(new FormattableString[]
                {
                    FormattableStringFactory.Create("Power and ground nets are connected together. Nets are linked via:\n\t(Power net: {0}) ", ((NCNetBase)powerPin.Net).ToLink()),
                    route.Select(p => p.ToLink()).FormatList("-->"),
                    FormattableStringFactory.Create(" (Ground net: {0})", ((NCNetBase)groundPin.Net).ToLink())
                });
                Error error = new Error(message);
                error.Screens = new[] { ScreenId.CategoriseDevices, ScreenId.Connections };
                AddError(error);
                // Returning false marks the check as failed. The error stays in the check's single
                // error slot until the next ClearCheck.
                return false;
            }
        }
        /// <summary>
        /// Fails when a net that is neither power nor ground is pulled both up and down through
        /// pull connectors. Each connector is classified by the first of its pins that sits on a
        /// power or ground net: a power net makes it a pull-up, a ground net makes it a pull-down.
        /// Connectors with no such pin are ignored. For example, one connector to a power net and
        /// another to a ground net give one entry in each list, and the error names both
        /// components.
        /// </summary>
        private class ConflictingPullCheck : NCNetBaseCheck
        {
            internal ConflictingPullCheck(NCNetBase net) : base(net) { }
            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
            {
                return DoCheck();
            }
            protected internal override bool DoCheck()
            {
                if (!m_net.IsPowerGround && m_net.PullCount > 0)
                {
                    List<NCPullConnector> pullUps = new List<NCPullConnector>();
                    List<NCPullConnector> pullDowns = new List<NCPullConnector>();
                    foreach (NCPullConnector connector in m_net.PullConnectors)
                    {
                        foreach (NCPin pin in connector.Pins)
                        {
                            if (pin.Net.IsPowerGround)
                            {
                                if (pin.Net.Category == NetCategory.Power)
                                {
                                    pullUps.Add(connector);
                                }
                                else
                                {
                                    pullDowns.Add(connector);
                                }
                                // Stopping at the first power/ground pin puts each connector into
                                // exactly one list.
                                break;
                            }
                        }
                    }
                    if (pullUps.Count > 0 && pullDowns.Count > 0)
                    {
                        CreateConflictingPullsError(pullUps, pullDowns);
                        return false;
                    }
                }
                return true;
            }

            private void CreateConflictingPullsError(List<NCPullConnector> pullUps, List<NCPullConnector> pullDowns)
            {
                IEnumerable<DescriptorLink> pullUpLinks = pullUps.Select(pc => pc.From.Component.ToLink());
                IEnumerable<DescriptorLink> pullDownLinks = pullDowns.Select(pc => pc.From.Component.ToLink());
                // A simple NCNet is reported as "net"; any other net kind, such as a supernet, is
                // reported as "linked nets".
                string netType = m_net is NCNet ? "net" : "linked nets";

                FormattableString message = FormattableMessage.Construct(new FormattableString[]
                {
                    FormattableStringFactory.Create("Conflicting pulls on {0} {1}: Pulled up by ", netType, m_net.ToLink()),
                    pullUpLinks.FormatList(", "),
                    FormattableStringFactory.Create(", but also pulled down by "),
                    pullDownLinks.FormatList(", "),
                    FormattableStringFactory.Create(".")
                });
                Error error = new Error(message);
                error.Screens = new[] { ScreenId.CategoriseDevices };
                AddError(error);
            }
        }
        /// <summary>
        /// Holds the scratch state for one default-driver decision.
        /// DefaultDriverAndConstantNetCheck fills its pin and block buckets, then
        /// PickAndSetDefaultDriver reads them in a fixed order and applies the winner to m_net. A
        /// new helper is created for every run, so buckets never carry over between checks. A field
        /// ending in Used holds a common-control pin or block whose control cell already makes
        /// another controlled pin the default driver of that pin's own supernet. Such a candidate
        /// ranks just above the matching unused bucket.
        /// </summary>
        internal class DefaultDriverDecisionHelper
        {
            public NCPin ComCtrlPinUsed;
            public NCPin DefaultComCtrlPinUsed;
            public KeyValuePair<NCLogicBlock, NCLogicBlockIOType>? DefaultComCtrlBlockUsed;
            public KeyValuePair<NCLogicBlock, NCLogicBlockIOType>? ComCtrlBlockUsed;
            /// <summary>
            /// JTAG pins that have an output cell but no control cell, so nothing can disable them.
            /// Finding a second such pin on one net raises BufferPinsConflict. These pins head the
            /// driver order.
            /// </summary>
            public List<NCPin> BufferPins = new List<NCPin>();
            public NCLogicBlock AlwaysActiveBlock = null;
            /// <summary>
            /// The node through which AlwaysActiveBlock outputs onto this supernet.
            /// CheckForBufferLogicWarnings compares it with any later always-active node so it can
            /// name both pins.
            /// </summary>
            public ILogicBlockNode AlwaysActiveBlockNode = null;
            public List<NCPin> ComCtrlPins = new List<NCPin>();
            public List<NCPin> ForcedComCtrlPins = new List<NCPin>();
            public List<NCPin> ComCtrlPinsConstInput = new List<NCPin>(); // It's a special case, but it's more convenient to treat it seperately
            public List<NCPin> NonForcedPins = new List<NCPin>();
            public List<NCPin> ForcedPins = new List<NCPin>();
            public List<NCPin> DefaultComCtrlPins = new List<NCPin>();
            public List<NCPin> DefaultPins = new List<NCPin>();
            /// <summary>
            /// External-hardware test points. They are sorted before use and rank near the top for
            /// a TRST net, but after all JTAG-device candidates for other nets.
            /// </summary>
            public List<NCPin> ExternalPins = new List<NCPin>();
            /// <summary>
            /// Pins whose control cell and output cell are the same cell, on a net with no pull.
            /// They cannot be used as the net's normal driver bucket and come last in the driver
            /// order.
            /// </summary>
            public List<NCPin> AsymNoPullPins = new List<NCPin>();
            public List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> DefaultBlocks = new List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>();
            public List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> ForcedBlocks = new List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>();
            public List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> NonForcedBlocks = new List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>();
            public List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> DefaultComCtrlBlocks = new List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>();
            public List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> ForcedComCtrlBlocks = new List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>();
            public List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> ComCtrlBlocks = new List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>();
            private NCNetBase m_net;
            internal DefaultDriverDecisionHelper(NCNetBase n)
            {
                m_net = n;
            }

            /// <summary>
            /// Returns the component of the first input-node driver pin of blockToSearch that
            /// belongs to the default device of netToSearch's supernet. Returns null when the block
            /// has no nodes or when no input is driven from that device. Callers use a non-null
            /// result to tell that a logic block is fed from the default device.
            /// </summary>
            public static NCComponent FindDefaultDevice(NCLogicBlock blockToSearch, NCNetBase netToSearch)
            {
                if (blockToSearch.Nodes.Count > 0)
                {
                    foreach (ILogicBlockNode node in blockToSearch.InputNodes)
                    {
                        NCPin driver = node.LogicBlockRelevantNet.SuperNet.DefaultDriverPin;
                        if (driver != null)
                        {
                            if (driver.Component == netToSearch.SuperNet.DefaultDevice)
                            {
                                return driver.Component;
                            }
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Builds PrioritisedDrivers by concatenating the buckets from highest to lowest rank,
            /// then applies the first entry. The order is: buffer pins; the always-active block;
            /// external test points for a TRST net. Only when the net has a default device come the
            /// used default com-ctrl candidate, the default pins and blocks, and the default
            /// com-ctrl pins and blocks. Then follow used com-ctrl, non-forced, com-ctrl, forced
            /// and forced com-ctrl candidates, external points for other nets, com-ctrl pins with
            /// an Input constant, and asymmetric no-pull pins.
            /// </summary>
            public bool PickAndSetDefaultDriver(PendingChecksCollection<NCNetBase> state, out List<NCDriver> PrioritisedDrivers)
            {
                bool rv = false;
                PrioritisedDrivers = new List<NCDriver>();

                // External pins are sorted before being added, so in both the TRST position and
                // the non-TRST position their order follows ExternalHardwareTestpointComparer.
                ExternalPins.Sort(ExternalHardwareTestpointComparer.Instance);

                if (BufferPins.Any()) // buffer pin
                {
                    PrioritisedDrivers.AddRange(BufferPins.Select(p => new NCDriver(p)));
                }
                if (AlwaysActiveBlock != null) // block that is always an output
                {
                    PrioritisedDrivers.Add(new NCDriver(AlwaysActiveBlock));
                }

                // A TRST net ranks external test points right after the always-active block and
                // above every JTAG device bucket. For other nets they are added later, after all
                // forced candidates.
                if (m_net.IsTrstNet)
                {
                    PrioritisedDrivers.AddRange(GetDrivers(ExternalPins));
                }

                if (m_net.DefaultDevice != null)
                {
                    // Error checking
                    if (m_net.DefaultDevice != null)
                    {
                        // The used default com-ctrl pin is dropped when other default pins exist
                        // and the pin belongs to a component other than the default device. Once
                        // dropped, it is not yielded in the default-device section at all.
                        if ((DefaultComCtrlPinUsed != null) && (DefaultPins.Any()))
                        {
                            if (m_net.DefaultDevice != DefaultComCtrlPinUsed.Component)
                            {
                                DefaultComCtrlPinUsed = null;
                            }
                        }
                        // The same rule applies to the used default com-ctrl block.
                        // FindDefaultDevice checks whether the block's inputs are driven from the
                        // default device.
                        if (DefaultComCtrlBlockUsed.HasValue && DefaultBlocks.Any())
                        {
                            if (m_net.DefaultDevice != FindDefaultDevice(DefaultComCtrlBlockUsed.Value.Key, m_net))
                            {
                                DefaultComCtrlBlockUsed = null;
                            }
                        }
                    }
                    PrioritisedDrivers.AddRange(EnumerateDriversBasedOnPriority(DefaultComCtrlPinUsed, DefaultComCtrlBlockUsed));
                    PrioritisedDrivers.AddRange(EnumerateDriversBasedOnPriority(DefaultPins, DefaultBlocks));
                    PrioritisedDrivers.AddRange(EnumerateDriversBasedOnPriority(DefaultComCtrlPins, DefaultComCtrlBlocks));
                }

                PrioritisedDrivers.AddRange(EnumerateDriversBasedOnPriority(ComCtrlPinUsed, ComCtrlBlockUsed));
                PrioritisedDrivers.AddRange(EnumerateDriversBasedOnPriority(NonForcedPins, NonForcedBlocks));
                PrioritisedDrivers.AddRange(EnumerateDriversBasedOnPriority(ComCtrlPins, ComCtrlBlocks));
                PrioritisedDrivers.AddRange(EnumerateDriversBasedOnPriority(ForcedPins, ForcedBlocks));
                PrioritisedDrivers.AddRange(EnumerateDriversBasedOnPriority(ForcedComCtrlPins, ForcedComCtrlBlocks));

                if (!m_net.IsTrstNet)
                {
                    PrioritisedDrivers.AddRange(GetDrivers(ExternalPins));
                }

                PrioritisedDrivers.AddRange(GetDrivers(ComCtrlPinsConstInput));
                PrioritisedDrivers.AddRange(GetDrivers(AsymNoPullPins));

                // Only the first prioritised driver is applied. The whole list is kept so that
                // callers of PrioritisedDrivers can still see it. The method returns true only
                // when a pin wins; when a block wins, DefaultDriverLogicBlock is set and false is
                // returned.
                if (PrioritisedDrivers.Count > 0)
                {
                    NCDriver driver = PrioritisedDrivers[0];
                    if (driver.LogicBlock != null)
                    {
                        // DefaultDriverLogicBlock's setter clears the default driver pin whenever
                        // it is given a non-null block, so pin and block never both stay set.
                        m_net.DefaultDriverLogicBlock = driver.LogicBlock;
                    }
                    else
                    {
                        NCPin pin = driver.Pin;

                        rv = true;

                        // A winning com-ctrl pin also affects the other nets under its control
                        // cell. A used com-ctrl pin goes through SetComCtrlAsDefaultDriverUsed,
                        // which may trigger a recheck. A pin that is the first entry of a com-ctrl
                        // bucket sets the controlled nets directly. Any other pin is simply set on
                        // its own net.
                        if ((pin == DefaultComCtrlPinUsed) || (pin == ComCtrlPinUsed))
                        {
                            SetComCtrlAsDefaultDriverUsed(pin, state);
                        }
                        else if ((pin == DefaultComCtrlPins.FirstOrDefault()) || (pin == ComCtrlPins.FirstOrDefault()) || (pin == ForcedComCtrlPins.FirstOrDefault()))
                        {
                            SetComCtrlAsDefaultDriver(pin, state);
                        }
                        else
                        {
                            m_net.SetDefaultDriverPin(pin, state);
                        }
                    }
                }

                return rv;
            }

            private IEnumerable<NCDriver> GetDrivers(IEnumerable<NCPin> pins)
            {
                foreach (NCPin pin in pins)
                {
                    yield return new NCDriver(pin);
                }
                yield break;
            }

            /// <summary>
            /// Yields at most one pin and one block. When both exist, the block comes first only if
            /// it is an output block and the pin is neither Buffer nor Out. So a plain output pin
            /// keeps precedence over a block, while any other pin type gives way to an output
            /// block. Either argument may be null, and then only the other is yielded.
            /// </summary>
            private IEnumerable<NCDriver> EnumerateDriversBasedOnPriority(NCPin pin, KeyValuePair<NCLogicBlock, NCLogicBlockIOType>? nullableBlock)
            {
                if (pin != null && nullableBlock != null) // block?
                {
                    if (nullableBlock.Value.Value == NCLogicBlockIOType.Output && pin.Type != NCPinType.Buffer && pin.Type != NCPinType.Out)
                    {
                        yield return new NCDriver(nullableBlock.Value.Key);
                        yield return new NCDriver(pin);
                    }
                    else
                    {
                        yield return new NCDriver(pin);
                        yield return new NCDriver(nullableBlock.Value.Key);
                    }
                }
                else
                {
                    if (pin != null)
                    {
                        yield return new NCDriver(pin);
                    }
                    if (nullableBlock != null)
                    {
                        yield return new NCDriver(nullableBlock.Value.Key);
                    }
                }
                yield break;
            }

            /// <summary>
            /// Splits one bucket into ranks and yields them in order: Out and Buffer pins that are
            /// not low priority, output blocks without enable control, remaining pins, remaining
            /// blocks, and last the low-priority pins. A pin is low priority when it has a
            /// GroupedPin and is not a buffer, or when its output cell and control cell are the
            /// same cell. For example, [InOut pin with a grouped pin, Out pin] yields the Out pin
            /// first and the InOut pin last.
            /// </summary>
            private IEnumerable<NCDriver> EnumerateDriversBasedOnPriority(List<NCPin> pins, List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> blocks)
            {
                List<NCPin> hiPriorityPins = new List<NCPin>();
                List<NCPin> loPriorityPins = new List<NCPin>();
                List<NCPin> otherPins = new List<NCPin>();
                List<NCLogicBlock> hiPriorityBlocks = new List<NCLogicBlock>();
                List<NCLogicBlock> otherBlocks = new List<NCLogicBlock>();

                // Sort the pins according to priority
                foreach (NCPin driver in pins)
                {
                    if ((driver.GroupedPin != null) && (driver.Type != NCPinType.Buffer)) // bidirs that can be disabled
                    {
                        loPriorityPins.Add(driver);
                    }
                    else if ((driver.ScanCellO != null) && (driver.ScanCellO == driver.ScanCellC))
                    {
                        // This case covers a pin whose single cell is both its output and control
                        // cell; it is tested only after the grouped-pin case.
                        loPriorityPins.Add(driver);
                    }
                    else if (driver.Type == NCPinType.Out || driver.Type == NCPinType.Buffer) // everything else
                    {
                        hiPriorityPins.Add(driver);
                    }
                    else
                    {
                        otherPins.Add(driver);
                    }
                }

                // Sort the pins according to priority
                foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> block in blocks)
                {
                    // An Output block with no enable control nodes has nothing that can switch it
                    // off, so it ranks with the best pins. Every other block is mid priority.
                    if ((block.Value == NCLogicBlockIOType.Output) && (!block.Key.EnableControlNodes.Any()))
                    {
                        hiPriorityBlocks.Add(block.Key);
                    }
                    else
                    {
                        otherBlocks.Add(block.Key);
                    }
                }

                // Two high priority device lists, as buffers/outputs are preferable to bidirects etc.
                // However, only buffers/outputs that can't be disabled should be put first. Otherwise 
                // they create clamp/spiker modules, which are unnecessary in this case as they couldn't
                // be disabled
                hiPriorityPins.Sort(AvoidClampDevicesComparer.Instance);
                otherPins.Sort(AvoidClampDevicesComparer.Instance);
                loPriorityPins.Sort(AvoidClampDevicesComparer.Instance);

                // Now find a driver based on priority
                foreach (NCPin pin in hiPriorityPins) // highest default priority
                {
                    yield return new NCDriver(pin);
                }
                foreach (NCLogicBlock block in hiPriorityBlocks) // highest default priority
                {
                    yield return new NCDriver(block);
                }

                foreach (NCPin pin in otherPins) // mid default priority
                {
                    yield return new NCDriver(pin);
                }
                foreach (NCLogicBlock block in otherBlocks) // mid default priority
                {
                    yield return new NCDriver(block);
                }

                foreach (NCPin pin in loPriorityPins) // lowest default priority
                {
                    yield return new NCDriver(pin);
                }

                yield break;
            }

            /// <summary>
            /// Applies a com-ctrl pin that is already in use on another net. If the pin is already
            /// this net's driver, nothing happens. If its control cell is common control and no
            /// recheck is running, the controlled nets are cleared and rechecked instead of being
            /// set here. Otherwise the pin and its controlled pins are set directly.
            /// </summary>
            private void SetComCtrlAsDefaultDriverUsed(NCPin pin, PendingChecksCollection<NCNetBase> state)
            {
                // If this is already the default driver pin, we don't need to do any more
                if (m_net.DefaultDriverPin == pin)
                {
                    return;
                }
                // If the pin is using common control, the related nets have to be re-evaluated
                // in case any of them should be using this driver instead (proper one)
                else if (DefaultDriverAndConstantNetCheck.RecheckingComCtrl == false && pin != null && pin.ScanCellC != null && pin.ScanCellC.IsCommonControl)
                {
                    RecheckCommonControlNets(pin, state);
                    return;
                }

                SetComCtrlAsDefaultDriver(pin, state);
            }

            /// <summary>
            /// Makes pin the default driver of its own net. It then walks every pin controlled by
            /// the same control cell and steers each controlled net towards using that controlled
            /// pin, so nets sharing the cell are driven through it. ScanCellC must be non-null;
            /// both callers pass only com-ctrl pins.
            /// </summary>
            private void SetComCtrlAsDefaultDriver(NCPin pin, PendingChecksCollection<NCNetBase> state)
            {
                // Set this pin as the default driver for its own net
                pin.Net.SetDefaultDriverPin(pin, state);

                // For each controlled pin
                foreach (NCPin controlled in pin.ScanCellC.ControlledPins)
                {
                    // A controlled pin with no net is skipped. Category and accessibility are
                    // recomputed before any driver test below, because those tests read the
                    // refreshed state.
                    if (controlled.Net != null)
                    {
                        // Force recalculation of net category and accessibility in case some of the related
                        // nets had been set as TAP (common control in that case)
                        controlled.Net.DetermineNetCategory(state);
                        controlled.Net.DetermineNetAccessibility(state);
                        // If the related nets have no driver, then make these the driver
                        if ((controlled.Net.DefaultDriverPin == null) && (controlled.Net.DefaultDriverLogicBlock == null))
                        {
                            controlled.Net.SetDefaultDriverPin(controlled, state);
                        }
                        // If controlled pin is not the driver and is not com ctrl or an output, then make
                        // it the driver; this is to avoid cases where the driver was previously picked
                        // by normal means and was not compatible with the common control, since the
                        // track was not categorised, potentially giving incorrect pin drive states
                        if (controlled.Net.DefaultDriverPin != null)
                        {
                            if (controlled != controlled.Net.DefaultDriverPin)
                            {
                                NCPin nc_default_pin = controlled.Net.DefaultDriverPin;
                                // An existing driver that has an output cell but no control cell
                                // is kept. Otherwise, when the net has a default device and the
                                // current driver belongs to it, the controlled pin replaces the
                                // driver only if it sits on that same component. Without that
                                // condition, the controlled pin always replaces the driver.
                                if ((nc_default_pin.ScanCellC != null) || (nc_default_pin.ScanCellO == null))
                                {
                                    if (controlled.Net.DefaultDevice != null && controlled.Net.DefaultDriverPin.Component == controlled.Net.DefaultDevice)
                                    {
                                        if (controlled.Component == controlled.Net.DefaultDriverPin.Component)
                                        {
                                            controlled.Net.SetDefaultDriverPin(controlled, state);
                                        }
                                    }
                                    else
                                    {
                                        controlled.Net.SetDefaultDriverPin(controlled, state);
                                    }
                                }
                            }
                        }
                        else if (controlled.Net.DefaultDriverLogicBlock != null)
                        {
                            // consanguinity becomes true when any complete block on the net's
                            // supernet has an always-active, always-output node on that same
                            // supernet; such a block driver is kept. Otherwise the controlled pin
                            // replaces the block driver. The exception is a block fed from the
                            // net's default device, where the pin must be on that device.
                            bool consanguinity = false;
                            foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> complete in controlled.Net.SuperNet.CompleteLogicBlocks)
                            {
                                foreach (ILogicBlockNode node in complete.Key.AlwaysActiveAlwaysOutputNodes)
                                {
                                    if (node.LogicBlockRelevantNet.SuperNet == controlled.Net.SuperNet)
                                    {
                                        consanguinity = true;
                                    }
                                }
                            }
                            if (consanguinity == false)
                            {
                                NCComponent d = FindDefaultDevice(controlled.Net.DefaultDriverLogicBlock, controlled.Net);
                                if (d != null)
                                {
                                    if (controlled.Component == d)
                                    {
                                        controlled.Net.SetDefaultDriverPin(controlled, state);
                                    }
                                }
                                else
                                {
                                    controlled.Net.SetDefaultDriverPin(controlled, state);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Clears every controlled net's driver pin and block first, then reruns each net's
            /// driver check immediately with a null state, so each net chooses again from a clean
            /// slate. Clearing all of them before rechecking any matters, because Used status
            /// depends on whether a sibling pin is still its net's driver. The flag stays set
            /// across both loops so the rechecks cannot re-enter this method.
            /// </summary>
            private void RecheckCommonControlNets(NCPin pin, PendingChecksCollection<NCNetBase> state)
            {
                DefaultDriverAndConstantNetCheck.RecheckingComCtrl = true;

                // Clear driven net's driver pins, so we get a clean slate
                foreach (NCPin controlled in pin.ScanCellC.ControlledPins)
                {
                    if (controlled.Net != null)
                    {
                        // Passing a null state makes SetDefaultDriverPin recheck dependent nets at
                        // once rather than queue them.
                        controlled.Net.SetDefaultDriverPin(null, null);
                        controlled.Net.DefaultDriverLogicBlock = null;
                    }
                }
                // Recheck these (otherwise we'll never recheck them!)
                foreach (NCPin controlled in pin.ScanCellC.ControlledPins)
                {
                    if (controlled.Net != null)
                    {
                        controlled.Net.CheckDefaultDriverAndConstantNet(null);
                    }
                }

                DefaultDriverAndConstantNetCheck.RecheckingComCtrl = false;
            }
        }
        /// <summary>
        /// Runs only when the net's float comes from internal pulls. It warns and fails when two
        /// connected pins carry different, non-None internal pull values, for example one pin with
        /// an internal pull-up and another with an internal pull-down.
        /// </summary>
        internal class InternalPullsCheck : NCNetBaseCheck
        {
            internal InternalPullsCheck(NCNetBase net) : base(net) { }
            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
            {
                return DoCheck();
            }
            protected internal override bool DoCheck()
            {
                if (m_net.FloatSetBy == FloatSource.Internal)
                {
                    FloatValue commonValue = FloatValue.None;
                    NCPin source = null;
                    // The first non-None internal pull sets the reference value and its source
                    // pin. None entries neither set the reference nor conflict with it.
                    foreach (KeyValuePair<NCPin, FloatValue> p in m_net.InternalPulls)
                    {
                        if (p.Value != FloatValue.None)
                        {
                            commonValue = p.Value;
                            source = p.Key;
                            break;
                        }
                    }

                    // Only the first conflicting pin is reported, and the check returns false at
                    // once. For example, pulls [A: None, B: Pullup, C: Pulldown] take Pullup from
                    // B and warn about C.
                    foreach (KeyValuePair<NCPin, FloatValue> p in m_net.InternalPulls)
                    {
                        if (commonValue != p.Value && p.Value != FloatValue.None)
                        {
                            AddWarning(WarningId.InternalPullConflict, null,
                                       m_net.ToLink(), source.ToLink(), commonValue.ToString(),
                                       p.Key.ToLink(), p.Value.ToString());
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Base class for every per-net check here. Check runs DoCheck only while the owning net
        /// has checks enabled, and returns true otherwise. It clears the previous warnings and
        /// error first, so results describe only the latest run. Warnings build up in an observable
        /// list with duplicates dropped. Errors use one ErrorContainer slot, so a later AddError in
        /// the same run replaces an earlier one. Attach puts observers on both.
        /// </summary>
        internal abstract class NCNetBaseCheck : ICheckWithState<PendingChecksCollection<NCNetBase>>, ICheck, IErrorAndWarningObservable
        {
            protected NCNetBase m_net;

            protected readonly ObservableErrorsAndWarnings m_errorsAndWarnings = new ObservableErrorsAndWarnings();
            protected ErrorContainer m_error = new ErrorContainer(null);

            internal NCNetBaseCheck(NCNetBase net)
            {
                m_net = net;
            }

            public bool Check()
            {
                // The parameterless form passes a null state, meaning no pending-check queue is in
                // use.
                return Check(null);
            }

            public bool Check(PendingChecksCollection<NCNetBase> state)
            {
                if (m_net.ChecksEnabled)
                {
                    ClearCheck();
                    return DoCheck(state);
                }
                return true;
            }

            public void ClearCheck()
            {
                m_errorsAndWarnings.ClearWarnings();
                m_error.Value = null;
            }

            /// <summary>
            /// Subclasses implement both overloads. Most forward the state overload to the
            /// parameterless one because they need no queue; DefaultDriverAndConstantNetCheck does
            /// the reverse, because its rechecks can be queued.
            /// </summary>
            protected internal abstract bool DoCheck();
            protected internal abstract bool DoCheck(PendingChecksCollection<NCNetBase> state);

            #region Errors and Warnings

            protected void AddWarning(WarningId code, NCComponent mainWarningSuppressor, params object[] args)
            {
                AddWarning(null, code, mainWarningSuppressor, args);
            }
            
            /// <summary>
            /// details may be null. The warning is built in full and then compared with existing
            /// ones through ContainsWarning, so adding an equal warning again within one run does
            /// nothing. mainWarningSuppressor is the component whose suppression setting governs
            /// the warning.
            /// </summary>
            protected void AddWarning(IEnumerable<ErrorDetail> details, WarningId code, NCComponent mainWarningSuppressor, params object[] args)
            {
                Warning warning = new Warning(code, args);
                warning.SetMainWarningSuppressor(mainWarningSuppressor);
                if (details != null)
                {
                    foreach (ErrorDetail detail in details)
                    {
                        warning.AddDetail(detail);
                    }
                }
                if (!HaveWarning(warning))
                {
                    AddWarning(warning);
                }
            }

            protected void AddWarning(Warning warning)
            {
                m_errorsAndWarnings.Add(warning);
            }

            private bool HaveWarning(Warning warning)
            {
                return m_errorsAndWarnings.ContainsWarning(warning);
            }

            protected void AddError(Error err)
            {
                m_error.Value = err;
            }

            #endregion

            #region IErrorAndWarningObservable Members

            /// <summary>
            /// The observer is attached to both the warning list and the error container. The
            /// return value comes from the error container alone.
            /// </summary>
            public virtual bool Attach(IErrorAndWarningObserver observer)
            {
                m_errorsAndWarnings.Attach(observer);
                return m_error.Attach(observer);
            }

            #endregion
        }
        /// <summary>
        /// Covers two cases. On a termination reference net, any logic block gives one error per
        /// distinct logic component connected. On other nets, each bias termination connector is
        /// followed to its far-end pin. That pin's net must be a termination reference net, and
        /// each connected pin with a GroupedPin must have its grouped pin's supernet
        /// bias-terminated to the same far-end pin. More than one connector raises
        /// MultipleTermRefConnections. Connector warnings are cleared and reissued on every run.
        /// </summary>
        private class TermRefCheck : NCNetBaseCheck
        {
            internal TermRefCheck(NCNetBase net) : base(net) { }
            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
            {
                return DoCheck();
            }
            protected internal override bool DoCheck()
            {
                bool rv = true;

                // If the net is a termination reference net then it cannot be connected to any 
                // logic devices.
                if (m_net.IsTermRef)
                {
                    if (m_net.LogicBlockCount != 0)
                    {
                        IEnumerable<NCComponent> badDevices = from pin in m_net.AllConnectedPins
                                                              where pin.Component.IsLogicComponent
                                                              select pin.Component;

                        badDevices = badDevices.Distinct();
                        foreach (NCComponent device in badDevices)
                        {
                            Error error = new Error(FormattableStringFactory.Create("Cannot connect a termination reference net to a logic device: net {0} connected to device {1}", 
                                                    m_net.ToLink(), device.ToLink()));
                            error.Screens = new[] { ScreenId.PowerNets, ScreenId.CategoriseDevices, ScreenId.Connections };
                            AddError(error);
                        }
                        rv = false;
                    }
                }
                else // Make sure this net is the only termination reference net attached to the other nets in the group.
                {
                    List<NCNetBase> testedTermRefNets = new List<NCNetBase>();

                    foreach (NCBiasTermConnector connector in m_net.BiasTermConnectors)
                    {
                        connector.ClearWarning();
                        NCPin checkingPin = null;
                        // The connector's far end is whichever of From and To is not on this net.
                        if (m_net.IsPinConnected(connector.From))
                        {
                            checkingPin = connector.To;
                        }
                        else
                        {
                            checkingPin = connector.From;
                        }

                        // The far-end net is recorded before its category is tested, so a
                        // connector to a net that is not a termination reference still counts
                        // towards the multiple-connection warning.
                        testedTermRefNets.Add(checkingPin.Net);

                        NCNet termRefNet = checkingPin.Net as NCNet;
                        if (termRefNet.Category != NetCategory.TerminationRef)
                        {
                            connector.CreateWarning(WarningId.TerminatedToNonTermRefNet,
                                                                       connector.From.Component,
                                                                       connector.From.Component.ToLink());
                            continue;
                        }
                        foreach (var pin in m_net.AllConnectedPins)
                        {
                            // For each pin with a grouped pin, the search looks for a bias
                            // connector on the grouped pin's supernet whose From or To net
                            // contains checkingPin. Finding none means only one side of the group
                            // is terminated to this reference.
                            if (pin.GroupedPin != null)
                            {
                                bool bIsTerminated = false;
                                if (pin.GroupedPin.Net.SuperNet.BiasTermConnectorCount > 0)
                                {
                                    foreach (NCBiasTermConnector grouped_connector in pin.GroupedPin.Net.SuperNet.BiasTermConnectors)
                                    {
                                        if (grouped_connector.From.Net.IsPinConnected(checkingPin))
                                        {
                                            bIsTerminated = true;
                                            break;
                                        }
                                        if (grouped_connector.To.Net.IsPinConnected(checkingPin))
                                        {
                                            bIsTerminated = true;
                                            break;
                                        }
                                    }
                                }
                                //Warning if connection not terminated
                                if (bIsTerminated == false)
                                {
                                    AddWarning(WarningId.UnbalancedTermination, connector.From.Component,
                                               m_net.ToLink(), termRefNet.ToLink(), pin.DisplayName, pin.GroupedPin.Net.ToLink(), termRefNet.ToLink());
                                    rv = false;
                                }
                            }
                        }
                    }
                    if (testedTermRefNets.Count > 1)
                    {
                        // The names are deduplicated and sorted so the warning text is stable
                        // whatever the order of the connectors.
                        string termNetNames = string.Join(", ", testedTermRefNets.Select(a => a.Name).Distinct().OrderBy(a => a));
                        AddWarning(WarningId.MultipleTermRefConnections, null, m_net.ToLink(), termNetNames);
                        rv = false;
                    }
                }

                return rv;
            }
        }
		/// <summary>
		/// Checks which connector kinds a net's category allows. A termination reference net may
		/// carry neither pull nor differential termination connectors; when both exist, only the
		/// pull connectors are listed. A power or ground net may carry neither differential nor
		/// bias termination connectors.
		/// </summary>
		private class ConnectorTypeCheck : NCNetBaseCheck
		{
			internal ConnectorTypeCheck(NCNetBase net) : base(net) {}

			protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
			{
				return DoCheck();
			}

			protected internal override bool DoCheck()
			{
				if (m_net.Category == NetCategory.TerminationRef)
				{
					IReadOnlyList<LinkableItemBase> connectors = Array.Empty<LinkableItemBase>();
					if (m_net.PullCount > 0)
					{
						connectors = m_net.PullConnectors.Select(c => c.From.Component.ToLink()).ToList();
					}
					else if (m_net.DiffTermConnectors.Any())
					{
						connectors = m_net.DiffTermConnectors.Select(c => c.From.Component.ToLink()).ToList();
					}

					if (connectors.Count > 0)
					{
						Error error = CreateTermRefNetError(connectors);
						AddError(error);
						return false;
					}
				}
				else if (m_net.IsPowerGround)
				{
					if (m_net.DiffTermConnectors.Any() || m_net.BiasTermConnectorCount > 0)
					{
						Error error = CreatePowerGroundNetError();
						AddError(error);
						return false;
					}
				}
				return true;
			}

			private Error CreateTermRefNetError(IReadOnlyList<LinkableItemBase> connectors)
			{
				string connType = m_net.PullCount > 0 ? "pull" : "differential termination";
				string netType = m_net is NCNet ? "net" : "linked nets";
				// The plural ending depends on how many connectors are listed: one gives
				// "connector", two or more give "connectors".
				string netPlural = connectors.Count > 1 ? "s" : "";
                Error error = new Error(FormattableMessage.Construct(new FormattableString[]
                {
                    FormattableStringFactory.Create("Cannot configure {0} connectors on a termination reference net, but " +
                                                    "{1} {2} has {3} connector{4} ",
                                                    connType,
                                                    netType, m_net.ToLink(),
                                                    connType,
                                                    netPlural),
                    connectors.FormatList(", "),
                    FormattableStringFactory.Create(" attached.")
                }));
				error.Screens = new[] { ScreenId.PowerNets, ScreenId.CategoriseDevices, ScreenId.Connections };
				return error;
			}

			private Error CreatePowerGroundNetError()
			{
				// Union merges the differential and bias lists and drops entries that compare
				// equal.
				IEnumerable<DescriptorLink> connectors = m_net.DiffTermConnectors.Select(c => c.From.Component.ToLink()).Union(m_net.BiasTermConnectors.Select(c => c.From.Component.ToLink()));
				string netType = m_net is NCNet ? "net" : "linked nets";

                Error error = new Error(FormattableMessage.Construct(new FormattableString[]
                {
                    FormattableStringFactory.Create("Cannot configure termination connectors on a power or ground net, but " +
                                                    "{0} {1} has ",
                                                    netType, m_net.ToLink()),
                    connectors.FormatList(", "),
                    FormattableStringFactory.Create(" attached.")
                }));
				error.Screens = new[] { ScreenId.PowerNets, ScreenId.CategoriseDevices, ScreenId.Connections };
				return error;
			}
		}
		/// <summary>
		/// Warns when a coupled net whose category is power or ground has a coupling connector with
		/// a pin on a power or ground net. The scan keeps the last matching connector, because the
		/// break leaves only the pin loop. It returns false only when a warning is raised.
		/// </summary>
		internal class CoupledNetCategoryCheck : NCNetBaseCheck
		{
			internal CoupledNetCategoryCheck(NCCoupledNet net) : base(net) { }
			protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
			{
				return DoCheck();
			}
			protected internal override bool DoCheck()
			{
				NCCoupledNet cnet = m_net as NCCoupledNet;
				NCCouplingConnector connector = null;
				if (cnet.IsPowerGround)
				{
					foreach (NCCouplingConnector conn in cnet.Connectors)
					{
						foreach (NCPin pin in conn.Pins)
						{
							if (pin.Net.IsPowerGround)
							{
								connector = conn;
								break;
							}
						}
					}
					string msg = string.Empty;
					if (connector != null)
					{
						msg = string.Format(", at device with pins {0}, {1}", connector.From.DisplayName, connector.To.DisplayName);
						AddWarning(WarningId.CoupledNetToPowerGround, connector.From.Component, msg);
						return false;
					}
				}
				return true;
			}
		}
		/// <summary>
		/// Chooses the net's default device from the DefaultDevices lists of its connected
		/// components and stores it in m_defaultDevice, the field DefaultDevice reads. Only
		/// uncategorised nets get one. The first pin whose component lists a JTAG or
		/// external-hardware device fixes the choice. A later pin with a non-empty list lacking
		/// that device raises DefaultDeviceConflict and stops the scan. For example, A listing [U1]
		/// then B listing [U2] picks U1 and warns about B.
		/// </summary>
		internal class DefaultDeviceCheck : NCNetBaseCheck
		{
			internal DefaultDeviceCheck(NCNetBase net) : base(net) { }
			protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
			{
				return DoCheck();
			}
			protected internal override bool DoCheck()
			{
				bool ok = true;
				NCComponent default_device = null;
				NCComponent default_device_causer = null;


				if (!m_net.IsCategorised)
				{
					foreach (NCPin pin in (m_net.AllConnectedPins))
					{
						IEnumerable<NCComponent> comps = pin.Component.DefaultDevices;
						if (comps.Any())
						{
							if (default_device == null)
							{
								// When the first non-empty list holds no JTAG or external device,
								// default_device stays null and the next pin with a list is tried.
								default_device = comps.FirstOrDefault(d => d.IsJtagComponent || ((d.ComponentType & NCCompType.External) != 0));
								if (default_device != null)
								{
									default_device_causer = pin.Component;
								}
							}
							else if (!comps.Contains(default_device))
							{
								AddWarning(WarningId.DefaultDeviceConflict,
										   pin.Component,
										   m_net.DisplayName, default_device_causer.ToLink(), pin.Component.ToLink(), default_device.ToLink());
								ok = false;
								break;
							}
						}
					}
				}
				// The field is written even when the check fails or the net is categorised, so a
				// rerun never leaves an old default device behind; categorised nets end up with
				// null.
				m_net.m_defaultDevice = default_device;

				return ok;
			}
		}
		/// <summary>
		/// Runs three phases on a supernet. It first resolves the constant value from the net's
		/// providers, then chooses the default driver and the prioritised driver list, and finally
		/// chooses the default input. completeBlocks holds the complete-block snapshot that
		/// CompleteOutputtingBlocks and CompleteInputtingBlocks filter, so block data must be
		/// collected before FindDefaultInput runs.
		/// </summary>
		internal class DefaultDriverAndConstantNetCheck : NCNetBaseCheck
		{
			internal DefaultDriverAndConstantNetCheck(NCNetBase net) : base(net) { }

			/// <summary>
			/// The observer goes to the base check and also to this check's own observer list.
			/// </summary>
			public override bool Attach(IErrorAndWarningObserver observer)
			{
				base.Attach(observer);
				return m_observers.Add(observer);
			}

			/// <summary>
			/// Returns true if pin1 is a preferable as a driver (and false otherwise).
			/// </summary>
			private static bool IsPreferableDriver(NCPin pin1, NCPin pin2)
			{
				// Ranks Buffer over Out over InOut. For example, (Out, InOut) gives true, (Out,
				// Buffer) gives false, and (Buffer, anything) gives true. Any other type for pin1
				// gives false.
				switch (pin1.Type)
				{
					case NCPinType.Buffer:
						return true;
					case NCPinType.Out:
						return pin2.Type != NCPinType.Buffer;
					case NCPinType.InOut:
						return (pin2.Type != NCPinType.Buffer && pin2.Type != NCPinType.Out);
				}
				return false;
			}


			private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

			// Allows re-evaluation of nets when common control is fitted
			public static bool RecheckingComCtrl = false;

			/// <summary>
			/// Refreshed at the start of every block collection. It is null until the first run.
			/// </summary>
			private List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> completeBlocks;

			/// <summary>
			/// Forwards a null state, so any rechecks triggered here run at once instead of being
			/// queued.
			/// </summary>
			protected internal override bool DoCheck()
			{
				return DoCheck(null);
			}

			protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> state)
			{
				// Both phases always run. The constant phase goes first because it refreshes the
				// category, accessibility, constant value and DontTouch flags that driver
				// selection reads. The final constant step runs only after a successful constant
				// phase, and it needs the driver that was just chosen.
				bool cnc_initial = ConstantNetInitialCode(state);
				bool ddd = DefaultDriverCode(state);
				if (cnc_initial)
				{
					ConstantNetFinalCode();
				}

				return cnc_initial && ddd;
			}

			/// <summary>
			/// Resolves the net's constant value from every enabled provider. A High on an
			/// underlying ground net, or a Low on an underlying power net, warns (except on coupled
			/// nets), fails and stops the scan, keeping the value chosen so far. Differing values
			/// mark a conflict, and the value with higher or equal priority wins, so the later of
			/// two equal priorities wins. For example, [Low at P1, High at P2] with P2 &gt;= P1
			/// ends at High and warns.
			/// </summary>
			private bool ConstantNetInitialCode(PendingChecksCollection<NCNetBase> state)
			{
				// The stored value is reset before scanning and written back only after category
				// and accessibility have been recomputed.
				m_net.m_constantValue = DriveValue.Invalid;
				m_net.m_constantSourcePriority = ConstProviderPriority.None;
				DriveValue valueToSet = DriveValue.Invalid;
				ConstProviderPriority priorityToSet = ConstProviderPriority.None;
				bool conflicts = false;
				bool ok = true;
				foreach (ConstantProviderBase cpb in m_net.ConstantProviders)
				{
					if (!cpb.ConstantProviderIsDisabled)
					{
						DriveValue val = cpb.ConstantValue;
						ConstProviderPriority prio = cpb.Priority;
						if (m_net.UnderlyingCategory == NetCategory.Ground && val == DriveValue.High)
						{
							if (!(m_net is NCCoupledNet))
							{
								CreateWarningConstantVal(WarningId.GroundNetConstant1, FindMatchingConstantProviders(val), m_net.ToLink());
							}
							ok = false;
							break;
						}
						else if (m_net.UnderlyingCategory == NetCategory.Power && val == DriveValue.Low)
						{
							if (!(m_net is NCCoupledNet))
							{
								CreateWarningConstantVal(WarningId.PowerNetConstant0, FindMatchingConstantProviders(val), m_net.ToLink());
							}

							ok = false;
							break;
						}
						else if (valueToSet != DriveValue.Invalid)
						{
							if (valueToSet != val)
							{
								conflicts = true;
								ok = false;
							}
							if (prio >= priorityToSet)
							{
								valueToSet = val;
								priorityToSet = prio;
							}
						}
						else
						{
							valueToSet = val;
							priorityToSet = prio;
						}
					}
				}

				// If a TAP net is found to be a constant driven net, it is an error as a TAP net must be set as input or high
				if (valueToSet != DriveValue.Invalid && valueToSet != DriveValue.Input && m_net.Category == NetCategory.TAP)
				{
					// A TAP net may still be constant High when a TRST pin is connected to it, and
					// any value is allowed when the winning provider has TRSTConst priority. For
					// example, a Low with a TRST pin and normal priority is an error.
					var trstConnected = m_net.AllConnectedPins.Any(p => p.Type == NCPinType.TRST);
					if ((!trstConnected || valueToSet != DriveValue.High) && priorityToSet != ConstProviderPriority.TRSTConst)
					{
						Error error = new Error(FormattableStringFactory.Create("Constant driven value found on a TAP net: {0} is a TAP net so cannot be set as constant {1}.", m_net.ToLink(), valueToSet.GetDescription()));
						error.Screens = new[] { ScreenId.ConstantPins };
						AddError(error);
						ok = false;
					}
				}


				// Category and accessibility are recomputed before excluded and uncategorised
				// devices are handled, because that step reads IsCategorised and the readable,
				// writable and externally-accessible properties.
				m_net.DetermineNetCategory(state);
				m_net.DetermineNetAccessibility(state);
				AccountForExcludeAndUncategorisedDevices(ref valueToSet, ref priorityToSet, conflicts);

				m_net.m_constantValue = valueToSet;
				if (valueToSet != DriveValue.Invalid)
				{
					m_net.m_constantSourcePriority = priorityToSet;
				}
				else
				{
					m_net.m_constantSourcePriority = ConstProviderPriority.None;
				}
				if (conflicts)
				{
					List<ConstantProviderBase> matches = m_net.ConstantProviders.Where(cp => !cp.ConstantProviderIsDisabled).ToList();
					CreateWarningConstantVal(WarningId.ConstantNetConflict, matches, m_net.ToLink(), m_net.m_constantValue.ToString());
				}

				return ok;
			}

			/// <summary>
			/// Substitutes an Input constant when nothing else fixes the net and excluded or
			/// uncategorised devices are attached. It also maintains the DontTouch flag of
			/// connected nets. The ref parameters carry the value and priority chosen so far, and
			/// they are changed only on the substitution path.
			/// </summary>
			private void AccountForExcludeAndUncategorisedDevices(ref DriveValue valueToSet, ref ConstProviderPriority priorityToSet, bool conflicts)
			{
				List<NCPin> uncats = m_net.AllConnectedPins.Where(p => p.Component.ComponentType == NCCompType.Uncategorised).ToList();
				IEnumerable<NCPin> excludes = m_net.AllConnectedPins.Where(p => p.Component.ComponentType == NCCompType.Exclude);
				// Only a net with no constant and no category that can be written, read or reached
				// externally qualifies. A provider conflict prevents the substitution.
				if (valueToSet == DriveValue.Invalid && !m_net.IsCategorised)
				{
					if (m_net.IsWriteable || m_net.IsPotentiallyReadable || m_net.IsExternallyAccessible)
					{
						if (excludes.Any() || uncats.Count > 0)
						{
							if (!conflicts)
							{
								valueToSet = DriveValue.Input;
								priorityToSet = ConstProviderPriority.ExcludedOrUncategorised;
								// With uncategorised components present, their nets are marked
								// DontTouch. With only excluded components present, every
								// connected net's DontTouch flag is cleared instead.
								if (uncats.Count > 0)
								{
									foreach (NCPin pin_to_dont_touch in uncats)
									{
										pin_to_dont_touch.Net.DontTouch = true;
									}
								}
								else
								{
									foreach (NCPin pin in m_net.AllConnectedPins)
									{
										pin.Net.DontTouch = false;
									}
								}
								return;
							}
						}
					}
				}

				// Every path that does not substitute Input clears DontTouch on all connected
				// nets, so a flag set by an earlier run does not persist.
				foreach (NCPin pin in m_net.AllConnectedPins)
				{
					pin.Net.DontTouch = false;
				}
			}

			/// <summary>
			/// Reruns the check on the common-control cell behind the net's driver, after attaching
			/// this net's observers to that cell. For a driver pin this is the pin's own control
			/// cell. For a driving logic block it is the control cell of each input-node driver
			/// pin.
			/// </summary>
			private void ConstantNetFinalCode()
			{
				if (m_net.DefaultDriverPin != null && m_net.DefaultDriverPin.HasCommonControl)
				{
					m_net.m_observers.AttachAllTo(m_net.DefaultDriverPin.ScanCellC);
					m_net.DefaultDriverPin.ScanCellC.DoCheck();
				}

				if (m_net.DefaultDriverLogicBlock != null)
				{
					foreach (ILogicBlockNode node in m_net.DefaultDriverLogicBlock.InputNodes)
					{
						NCPin driverPin = node.LogicBlockRelevantNet.DefaultDriverPin;
						if (driverPin != null && driverPin.HasCommonControl)
						{
							m_net.m_observers.AttachAllTo(driverPin.ScanCellC);
							driverPin.ScanCellC.DoCheck();
						}
					}
				}
			}

			/// <summary>
			/// One test-device pin gives DefaultDeviceInaccessible naming that pin. Several give
			/// DefaultDeviceInaccessibleMultiple, with each pin's display name as a detail and the
			/// first pin's component as suppressor. testDevicePins must be non-empty and
			/// DefaultDevice must be non-null.
			/// </summary>
			private void CreateDefaultDeviceWarning(List<NCPin> testDevicePins, NCPin selectedDriverPin)
			{
				if (testDevicePins.Count == 1)
				{
					AddWarning(WarningId.DefaultDeviceInaccessible, testDevicePins[0].Component,
							   testDevicePins[0].ToLink(), m_net.DefaultDevice.ToLink(), selectedDriverPin.Component.ToLink());
				}
				else
				{
					IEnumerable<ErrorDetail> details = testDevicePins.Select(pin => new ErrorDetail(pin.DisplayName));
					AddWarning(details, WarningId.DefaultDeviceInaccessibleMultiple, testDevicePins[0].Component,
							   m_net.DefaultDevice.ToLink(), selectedDriverPin.Component.ToLink());
				}
			}

			/// <summary>
			/// Chooses the default driver. A net that is neither accessible nor a TRST net clears
			/// its drivers and inputs and returns true without choosing an input. Otherwise pins
			/// and blocks are sorted into a fresh helper, and the helper picks and records the
			/// prioritised drivers. Next the default-device or constant-accessibility warning is
			/// raised, at most one and only if nothing has failed. The default input is chosen
			/// last.
			/// </summary>
			private bool DefaultDriverCode(PendingChecksCollection<NCNetBase> state)
			{
				bool ok = true;
				NCNetBase.DefaultDriverDecisionHelper dddHelp =
					new NCNetBase.DefaultDriverDecisionHelper(m_net);

				bool haveDriver = false;
				bool accessibleNet = m_net.IsAccessible(state) || m_net.IsTrstNet;

				// Both logic-block choices are cleared first so the block data below starts empty;
				// a winning block sets DefaultDriverLogicBlock again.
				m_net.DefaultInputLogicBlock = null;
				m_net.DefaultDriverLogicBlock = null;

				// a very inaccessible net
				if (!accessibleNet)
				{
					m_net.ClearDriversAndInputs(state);
					return true;
				}

				List<NCPin> testDevicePins = null;
				CollectDefaultDriverPinData(ref ok, dddHelp, out testDevicePins);

				bool haveNoDriver = false;
				ILogicBlockNode alwaysActiveBlockNode = null;

				CollectPotentialDefaultDriverBlockData(ref ok, dddHelp, ref haveNoDriver, ref alwaysActiveBlockNode);

				if (!haveNoDriver)
				{
					List<NCDriver> prioritisedDrivers;
					haveDriver = dddHelp.PickAndSetDefaultDriver(state, out prioritisedDrivers);
					m_net.m_prioritisedDrivers = prioritisedDrivers;
				}

				// A winning logic block also leaves haveDriver false. Clearing the pin here keeps
				// that block, because only a non-null pin clears the block.
				if (!haveDriver)
				{
					m_net.SetDefaultDriverPin(null, state);
				}

				if (ok)
				{
					// The constant-accessibility warning is considered only when no default-device
					// warning was raised.
					if (CreateNecessaryDefaultDeviceWarning(dddHelp, testDevicePins))
					{
						ok = false;
					}
					else if (CreateNecessaryConstNetAccessibilityWarning())
					{
						ok = false;
					}
				}

				FindDefaultInput(state);

				return ok;
			}

			/// <summary>
			/// Two cases make the default-device warning necessary. The first case is when the
			/// chosen driver pin is not on the default device while some pins list that device. The
			/// second is when a logic block drives the net, a default device exists, and no block
			/// was fed from it. In that case the JTAG pins on the block's input nets outside this
			/// supernet are searched, and the first pin on another device is named as the selected
			/// driver.
			/// </summary>
			private bool CreateNecessaryDefaultDeviceWarning(NCNetBase.DefaultDriverDecisionHelper dddHelp, List<NCPin> testDevicePins)
			{
				//Chosen default driver pin did not belong to default device and was not from the supernet
				// containing the TAP, so inform the user of this.
				if (m_net.DefaultDriverPin != null && m_net.DefaultDevice != null && m_net.DefaultDriverPin.Component != m_net.DefaultDevice && testDevicePins != null)
				{
					CreateDefaultDeviceWarning(testDevicePins, m_net.DefaultDriverPin);
					return true;
				}
				if (m_net.DefaultDriverLogicBlock != null && (m_net.DefaultDevice != null) && (dddHelp.DefaultBlocks.Count == 0) && (dddHelp.DefaultComCtrlBlocks.Count == 0) && (testDevicePins != null))
				{
					IEnumerable<NCPin> pins = from l in m_net.DefaultDriverLogicBlock.InputNodes
											  where l.LogicBlockRelevantNet.SuperNet != m_net
											  from pin in l.LogicBlockRelevantNet.AllConnectedPins
											  where pin.Component.IsJtagComponent
											  select pin;

					NCPin defaultDevicePin = pins.FirstOrDefault();
					if (defaultDevicePin != null && m_net.DefaultDevice != defaultDevicePin.Component)
					{
						CreateDefaultDeviceWarning(testDevicePins, defaultDevicePin);
					}

					return true;
				}
				return false;
			}

			/// <summary>
			/// Warns when no pin or block drives the net, providers exist, and the resolved
			/// constant is something other than Input. A net with any pin on external hardware is
			/// exempt. The resolved constant is shown in the warning.
			/// </summary>
			private bool CreateNecessaryConstNetAccessibilityWarning()
			{
				if (m_net.DefaultDriverPin == null && m_net.DefaultDriverLogicBlock == null && m_net.ConstantProviders.Any() && m_net.ConstantValue != DriveValue.Input)
				{
					if (!m_net.AllConnectedPins.Any(p => p.Net.Board.IsExternalHardware))
					{
						AddWarning(WarningId.ConstantNetInaccessible, null, m_net.SuperNet.ToLink(), m_net.ConstantValue.ToString());
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Finds logic blocks that can output onto this net and files them into the helper's
			/// block buckets. It may also record an always-active block, and it sets returnVal
			/// false when a buffer conflict is found.
			/// </summary>
			private void CollectPotentialDefaultDriverBlockData(ref bool returnVal, NCNetBase.DefaultDriverDecisionHelper dddHelp, ref bool haveNoDriver, ref ILogicBlockNode alwaysActiveBlockNode)
			{
				// This snapshot is reused by CompleteOutputtingBlocks here and by
				// CompleteInputtingBlocks later in FindDefaultInput.
				completeBlocks = m_net.CompleteLogicBlocks.ToList();

				if (CompleteOutputtingBlocks.Count() == 0)
				{
					m_net.DefaultDriverLogicBlock = null;
				}

				// Check to see if any logic blocks connected to this net are outputting to it
				foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> block in CompleteOutputtingBlocks)
				{
					// A block counts only when one of its active output nodes lands on this
					// supernet. It also needs an input node on another supernet whose net JTAG can
					// write directly; that test's result is named blockIsInputAndJtagReadable.
					bool anyNetMatches = false;
					foreach (ILogicBlockNode node in block.Key.ActiveOutputNodes)
					{
						if (node.LogicBlockRelevantNet.SuperNet == m_net.SuperNet)
						{
							anyNetMatches = true;
							break;
						}
					}

					if (anyNetMatches)
					{
						bool blockIsInputAndJtagReadable = (from node in block.Key.Nodes.Cast<ILogicBlockNode>()
															where node.LogicBlockRelevantNet.SuperNet != m_net.SuperNet
															where node.LogicBlockRelevantNet.IsWriteableDirectlyFromJTAG
															where block.Key.InputNodes.Contains(node)
															select node).Any();

						if (blockIsInputAndJtagReadable)
						{
							bool enableFound = false;
							bool outputAlwaysEnabled = true;

							// Check whether the ENABLE pin is held enabled or held disabled
							foreach (KeyValuePair<ILogicBlockNode, List<ILogicBlockNode>> enablePin in block.Key.EnableControlNodes)
							{
								TTPinVal ttPinVal = block.Key.DetermineDisableValue(enablePin.Key);
								foreach(ILogicBlockNode node in enablePin.Value)
                                {
									if (node.LogicBlockRelevantNet.SuperNet == m_net.SuperNet)
									{
										NCNetBase sourceNet = enablePin.Key.LogicBlockRelevantNet;
										bool floatSticks = NetSticksToFloatVal(sourceNet);

										enableFound = true;
										if (TTPinValExtensions.IsLow(ttPinVal))
										{
											if (sourceNet.Category == NetCategory.Ground ||
												(sourceNet.FloatValue == FloatValue.Pulldown && floatSticks)) //held disabled
											{
												anyNetMatches = false;
											}
											if (sourceNet.Category != NetCategory.Power &&
												(sourceNet.FloatValue != FloatValue.Pullup || !floatSticks))
											{
												outputAlwaysEnabled = false;
											}
										}
										else if (TTPinValExtensions.IsHigh(ttPinVal))
										{
											if (sourceNet.Category == NetCategory.Power ||
												(sourceNet.FloatValue == FloatValue.Pullup && floatSticks)) //held disabled
											{
												anyNetMatches = false;
											}
											if (sourceNet.Category != NetCategory.Ground &&
												(sourceNet.FloatValue != FloatValue.Pulldown || !floatSticks))
											{
												outputAlwaysEnabled = false;
											}
										}
									}
								}
							}

							bool DIRFound = false;
							bool directionAlwaysOutput = true;
							// Check whether the DIR pin is held in the output direction or away from it
							foreach (KeyValuePair<ILogicBlockNode, List<ILogicBlockNode>> dirPin in block.Key.DirectionControlNodes)
							{
								foreach(ILogicBlockNode node in dirPin.Value)
                                {
									if (node.LogicBlockRelevantNet.SuperNet == m_net.SuperNet)
									{
										DIRFound = true;
										try
										{
											NCNetBase dirNet = dirPin.Key.LogicBlockRelevantNet;
											bool floatSticks = NetSticksToFloatVal(dirNet);
											TTPinVal ttPinVal = block.Key.DetermineOutputDirectionValue(dirPin.Key, node);
											if (TTPinValExtensions.IsLow(ttPinVal))
											{
												if (dirNet.Category == NetCategory.Power ||
													(dirNet.FloatValue == FloatValue.Pullup && floatSticks)) //never outputs
												{
													anyNetMatches = false;
												}
												if (dirNet.Category != NetCategory.Ground &&
													(dirNet.FloatValue != FloatValue.Pulldown || !floatSticks))
												{
													directionAlwaysOutput = false;
												}
											}
											else if (TTPinValExtensions.IsHigh(ttPinVal))
											{
												if (dirNet.Category == NetCategory.Ground ||
													(dirNet.FloatValue == FloatValue.Pulldown && floatSticks)) //never outputs
												{
													anyNetMatches = false;
												}
												if (dirNet.Category != NetCategory.Power &&
													(dirNet.FloatValue != FloatValue.Pullup || !floatSticks))
												{
													directionAlwaysOutput = false;
												}
											}
										}
										catch (ArgumentException)
										{
											DIRFound = false; //pin is used elsewhere and can't be specifically controlled
										}
									}
								}
							}

							if (anyNetMatches)
							{
								// A block that is enabled whatever happens, and that always points
								// outwards when it has DIR control, becomes the always-active
								// block. A block with no enable pins does not qualify here.
								if (((enableFound && outputAlwaysEnabled) && (!DIRFound || DIRFound && directionAlwaysOutput)))
								{
									if (blockIsInputAndJtagReadable)
									{
										dddHelp.AlwaysActiveBlock = block.Key;
									}
									else
									{
										haveNoDriver = true;
									}
								}


								// CheckForBufferLogicWarnings may also record this block as always
								// active. A conflict fails the check, but the block is still
								// classified below.
								if (CheckForBufferLogicWarnings(dddHelp.BufferPins.FirstOrDefault(), dddHelp, block.Key))
								{
									returnVal = false;
								}

								bool comCtrlCheckHasCommonControl = false;
								bool comCtrlCheckCommonControlConnectedToDefaultDriverPin = false;
								bool comCtrlCheckNetContainsDefaultDriverPin = false;
								bool comCtrlCheckNetContainsPreferredDevice = false;
								bool comCtrlCheckNetContainsNonPreferredDevice = false;
								// The block is classified by the driver pins of its input nets, in
								// the same way as the pin buckets. Blocks fed from the default
								// device go to the default lists. Blocks with any other feeding
								// device that has no preferred instruction go to the non-forced
								// lists. Only blocks fed solely from preferred-instruction devices
								// go to the forced lists. Each group is then split by whether a
								// feeding driver uses common control and whether that control
								// already drives another net.
								foreach (ILogicBlockNode node in block.Key.InputNodes)
								{
									NCPin driverPin = node.LogicBlockRelevantNet.DefaultDriverPin;
									if (driverPin != null)
									{
										if (driverPin.ScanCellC != null && driverPin.ScanCellC.IsCommonControl)
										{
											foreach (NCPin controlledPin in driverPin.ScanCellC.ControlledPins)
											{
												if (controlledPin.Net != null && controlledPin != driverPin && controlledPin.Net.SuperNet.DefaultDriverPin != null && controlledPin.Net.SuperNet.DefaultDriverPin == controlledPin)
												{
													comCtrlCheckCommonControlConnectedToDefaultDriverPin = true;
												}
											}
											comCtrlCheckHasCommonControl = true;
										}
										if (driverPin.Component == m_net.DefaultDevice)
										{
											comCtrlCheckNetContainsDefaultDriverPin = true;
										}
										else if (driverPin.Component.PreferredInstruction != PreferredDriver.NONE)
										{
											comCtrlCheckNetContainsPreferredDevice = true;
										}
										else
										{
											comCtrlCheckNetContainsNonPreferredDevice = true;
										}
									}
								}
								if (comCtrlCheckNetContainsDefaultDriverPin)
								{
									if (comCtrlCheckCommonControlConnectedToDefaultDriverPin)
									{
										dddHelp.DefaultComCtrlBlockUsed = block;
									}
									else if (comCtrlCheckHasCommonControl)
									{
										dddHelp.DefaultComCtrlBlocks.Add(block);
									}
									else
									{
										dddHelp.DefaultBlocks.Add(block);
									}
								}
								else if (comCtrlCheckNetContainsNonPreferredDevice)
								{
									if (comCtrlCheckCommonControlConnectedToDefaultDriverPin)
									{
										dddHelp.ComCtrlBlockUsed = block;
									}
									else if (comCtrlCheckHasCommonControl)
									{
										dddHelp.ComCtrlBlocks.Add(block);
									}
									else
									{
										dddHelp.NonForcedBlocks.Add(block);
									}
								}
								else if (comCtrlCheckNetContainsPreferredDevice)
								{
									if (comCtrlCheckHasCommonControl)
									{
										dddHelp.ForcedComCtrlBlocks.Add(block);
									}
									else
									{
										dddHelp.ForcedBlocks.Add(block);
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Returns true when the net's pull really holds its level. The net needs a float
			/// value, must not be TAP or termination reference, and its pull must not contradict a
			/// power or ground category. It also needs no output pins, no DontTouch flag and no
			/// test-type component.
			/// </summary>
			private bool NetSticksToFloatVal(NCNetBase net)
			{
				if (net.FloatValue == FloatValue.None)
				{
					return false;
				}
				if (net.Category == NetCategory.TAP || net.Category == NetCategory.TerminationRef)
				{
					return false;
				}
				if (net.IsPowerGround)
				{
					if (net.Category == NetCategory.Ground && net.FloatValue == FloatValue.Pullup)
					{
						return false; //pullups can't be applied to ground
					}
					if (net.Category == NetCategory.Power && net.FloatValue == FloatValue.Pulldown)
					{
						return false; //pulldowns can't be applied to power
					}
				}

				if (net.ConnectedOutputPins.Any() || net.DontTouch)
				{
					return false;
				}
				foreach (NCPin pin in net.AllConnectedPins)
				{
					if (pin.Component.ComponentType == NCCompType.Test)
					{
						return false;
					}
				}

				return true;
			}

			/// <summary>
			/// Sorts every connected pin into the helper's buckets. External-hardware test points
			/// go to ExternalPins, and also to DefaultPins when on the default device. JTAG pins
			/// with an output cell go to AsymNoPullPins when their control and output cells match
			/// on a net without a pull. Otherwise they go to the default-device, forced, com-ctrl
			/// or non-forced buckets. testDevicePins stays null unless some pin's component lists
			/// the net's default device.
			/// </summary>
			private void CollectDefaultDriverPinData(ref bool returnVal, NCNetBase.DefaultDriverDecisionHelper dddHelp, out List<NCPin> testDevicePins)
			{
				// Create collections of drivers on this net, prioritised by device type etc.
				testDevicePins = null;

				foreach (NCPin pin in m_net.AllConnectedPins)
				{
					// Find pin whose device has the net's default device as one of its default devices
					if (m_net.DefaultDevice != null && pin.Component.DefaultDevices.Contains(m_net.DefaultDevice))
					{
						if (testDevicePins == null)
						{
							testDevicePins = new List<NCPin>();
						}
						testDevicePins.Add(pin);
					}

					if ((pin.Component.Board?.IsExternalHardware ?? false) && pin.IsExternalHardwareTestPoint)
					{
						dddHelp.ExternalPins.Add(pin);
						if (pin.Component == m_net.DefaultDevice)
						{
							dddHelp.DefaultPins.Add(pin);
						}
					}
					else if ((pin.ScanCellO != null) && (pin.Component.IsJtagComponent))
					{
						// Don't add this pin to the list if it's an asymmetric i/o that cannot drive its own net without
						// a pull resistor (we still keep it in pinlist as a potentially controlling pin for other pins)
						if ((pin.ScanCellC == pin.ScanCellO) && (pin.Net.FloatValue == FloatValue.None))
						{
							dddHelp.AsymNoPullPins.Add(pin);
						}
						else
						{
							// Tell the user if the pin cannot be disabled, as that
							// will result in a netlist fail
							if (pin.ScanCellC == null)
							{
								// A pin with no control cell is recorded as a buffer pin and is
								// then still classified into the buckets below. Finding a second
								// one warns and fails the check, naming the first buffer pin as
								// the other party.
								if (dddHelp.BufferPins.Count() > 0)
								{
									AddWarning(new[] { new ErrorDetail(string.Format("{0} is a buffer pin (it cannot be disabled)", dddHelp.BufferPins[0].DisplayName)),
										               new ErrorDetail(string.Format("{0} is a buffer pin (it cannot be disabled)", pin.DisplayName)) }
										, WarningId.BufferPinsConflict, null,
												   m_net.ToLink(), pin.PinNum, pin.Component.ToLink(), dddHelp.BufferPins[0].PinNum, dddHelp.BufferPins[0].Component.ToLink()); 
									returnVal = false;
								}
								dddHelp.BufferPins.Add(pin);
							}
							if (pin.Component == m_net.DefaultDevice)
							{
								// A com-ctrl pin counts as used when another pin under the same
								// common-control cell is already the default driver of its own
								// supernet. Only pins that are not used join the plain com-ctrl
								// list.
								if (pin.ScanCellC != null && pin.ScanCellC.IsCommonControl)
								{
									foreach (NCPin controlledPin in pin.ScanCellC.ControlledPins)
									{
										if (controlledPin.Net != null && controlledPin != pin && controlledPin.Net.SuperNet.DefaultDriverPin != null && controlledPin.Net.SuperNet.DefaultDriverPin == controlledPin)
										{
											dddHelp.DefaultComCtrlPinUsed = pin;
										}
									}
									if (dddHelp.DefaultComCtrlPinUsed != pin)
									{
										dddHelp.DefaultComCtrlPins.Add(pin);
									}
								}
								else
								{
									dddHelp.DefaultPins.Add(pin);
								}
							}
							else if (pin.Component.PreferredInstruction != PreferredDriver.NONE)
							{
								if (pin.ScanCellC != null && pin.ScanCellC.IsCommonControl)
								{
									dddHelp.ForcedComCtrlPins.Add(pin);
								}
								else
								{
									dddHelp.ForcedPins.Add(pin);
								}
							}
							else if (pin.ScanCellC != null && pin.ScanCellC.IsCommonControl)
							{
								// isComCtrlInputConst marks a com-ctrl pin whose control cell also
								// controls a net resolved to constant Input. Such pins go to
								// ComCtrlPinsConstInput, which ranks near the end of the driver
								// order.
								bool isComCtrlInputConst = false;
								foreach (NCPin controlledPin in pin.ScanCellC.ControlledPins)
								{
									if (controlledPin.Net != null)
									{
										if (controlledPin.Net.ConstantValue == DriveValue.Input)
										{
											isComCtrlInputConst = true;
										}
										if (controlledPin != pin && controlledPin.Net.SuperNet.DefaultDriverPin != null && controlledPin.Net.SuperNet.DefaultDriverPin == controlledPin)
										{
											dddHelp.ComCtrlPinUsed = pin;
										}
									}
								}
								if (dddHelp.ComCtrlPinUsed != pin)
								{
									if (isComCtrlInputConst)
									{
										dddHelp.ComCtrlPinsConstInput.Add(pin);
									}
									else
									{
										dddHelp.ComCtrlPins.Add(pin);
									}
								}
							}
							else
							{
								dddHelp.NonForcedPins.Add(pin);
							}
						}
					}
				}
			}

			/// <summary>
			/// Looks for an always-active, always-output node of block on this supernet. If a
			/// buffer pin or an earlier always-active block already drives the net, a
			/// BufferPinsConflict warning names the two pins and true is returned. When the earlier
			/// node is not a pin and no buffer pin exists, the scan stops without a warning. The
			/// same pin on both sides gives no warning. Otherwise the block and node are recorded
			/// as the always-active driver.
			/// </summary>
			private bool CheckForBufferLogicWarnings(NCPin bufferPin, NCNetBase.DefaultDriverDecisionHelper dddHelp, NCLogicBlock block)
			{
				// Check for warnings involving buffer pins and logic blocks
				foreach (ILogicBlockNode node in block.AlwaysActiveAlwaysOutputNodes)
				{
					if (node.LogicBlockRelevantNet.SuperNet == m_net.SuperNet)
					{
						if (dddHelp.AlwaysActiveBlock != null || bufferPin != null)
						{
							NCPin pin1 = null;
							NCPin pin2;
							ErrorDetail[] details = new ErrorDetail[2];

							if (node is NCPin)
							{
								pin1 = node as NCPin;
								details[0] = new ErrorDetail(string.Format("Pin {0} is an output to a block of logic that cannot be disabled", pin1.DisplayName));
							}
							else
							{
								// For a node that is a net rather than a pin, the first
								// logic-component pin on that net is named in the warning. First()
								// requires such a pin to exist.
								pin1 = (node as NCNetBase).AllConnectedPins.Cast<NCPin>().Where(pin => pin.Component.IsLogicComponent).First();
								details[0] = new ErrorDetail(string.Format("There is an output to a block of logic on the net that cannot be disabled"));
							}

							if (bufferPin != null)
							{
								details[1] = new ErrorDetail(string.Format("{0} is a buffer pin (it cannot be disabled)", bufferPin.DisplayName));
								pin2 = bufferPin;
							}
							else if ((node is NCPin) && (dddHelp.AlwaysActiveBlockNode is NCPin))
							{
								pin2 = dddHelp.AlwaysActiveBlockNode as NCPin;
								details[1] = new ErrorDetail(string.Format("Pin {0} is an output to a block of logic that cannot be disabled", pin2.DisplayName));
							}
							else
							{
								// special case where not-always-active nodes are pins
								break;
							}

							if (pin1 != pin2)
							{
								AddWarning(details, WarningId.BufferPinsConflict, null,
											m_net.ToLink(), pin1.PinNum, pin1.Component.ToLink(), pin2.PinNum, pin2.Component.ToLink());
								return true;
							}
						}

						dddHelp.AlwaysActiveBlock = block;
						dddHelp.AlwaysActiveBlockNode = node;
						break;
					}
				}
				return false;
			}

			/// <summary>
			/// Ranks the ways the net can be read, then stores the list and the winner. Input pins
			/// are split into forced pins (preferred instruction), external test points (other
			/// external pins are dropped), the default driver pin, and potential pins. Complete
			/// input blocks are kept when they can pass this net to a readable output. The order is
			/// potential pins, driver pin, non-forced blocks, the driving block if usable, forced
			/// pins, forced blocks, then external points.
			/// </summary>
			private void FindDefaultInput(PendingChecksCollection<NCNetBase> state)
			{
				// Create collections of drivers on this net, prioritised by device type etc.
				var forcedPins = new List<NCPin>();
				var potentialPins = new List<NCPin>();
				var driverPins = new List<NCPin>();
				var externalPins = new List<NCPin>();

				foreach (NCPin pin in m_net.ConnectedInputPins)
				{
					if (pin.Component.PreferredInstruction != PreferredDriver.NONE)
					{
						forcedPins.Add(pin);
					}
					else if (pin.Component.Board.IsExternalHardware)
					{
						if(pin.IsExternalHardwareTestPoint)
						{
							externalPins.Add(pin);
						}
					}
					else if (pin == m_net.DefaultDriverPin)
					{
						driverPins.Add(pin);
					}
					else
					{
						potentialPins.Add(pin);
					}
				}

				var forcedBlocks = new List<NCLogicBlock>();
				var nonForcedBlocks = new List<NCLogicBlock>();
				bool potentialDriverIsBlock = false;

				// Check to see if any logic blocks connected to this net are reading from it
				foreach (NCLogicBlock block in CompleteInputtingBlocks)
				{
					// Assumptions... data on input nodes always 1, on par with input pins above. Data on output nodes never read.
					// Less sure about the rest of the nodes - assume we can't use nodes that control other complex signals, and assume
					// we can't use nodes that have multiple bits after the combiner.
					bool correctNodeOtherThanEnableOrDir = true;

					// A block is usable only when one of its input nodes is on this supernet and
					// that supernet is not one of the block's enable or DIR nets.
					bool nodeFound = false;
					foreach (ILogicBlockNode node in block.InputNodes)
					{
						if (node.LogicBlockRelevantNet.SuperNet == m_net.SuperNet)
						{
							if (!EnableNets(block).Contains(m_net.SuperNet) && !DirNets(block).Contains(m_net.SuperNet))
							{
								nodeFound = true;
							}
						}
					}
					if (!nodeFound)
					{
						correctNodeOtherThanEnableOrDir = false;
					}

					// index ends at the last node on this supernet. That node's truth-table entry
					// decides which rows are examined.
					int index = 0;
					for (int i = 0; i < block.Nodes.Count; i++)
					{
						if (block.Nodes[i].LogicBlockRelevantNet.SuperNet == m_net.SuperNet)
						{
							index = i;
						}
					}

					// Check to see there is at least one high output we could read from
					bool foundJtagReadableOutput = false;
					// nonEnDirJtagReadable[i] is true when node i's net has a connected input pin
					// on another supernet that is neither an enable net nor a DIR net of the
					// block.
					bool[] nonEnDirJtagReadable = new bool[block.Nodes.Count];
					for (int i = 0; i < block.Nodes.Count; i++)
					{
						NCNetBase net = block.Nodes[i].LogicBlockRelevantNet;
						foreach (NCPin pin in net.ConnectedInputPins)
						{
							if (pin.Net.SuperNet != m_net.SuperNet && !EnableNets(block).Contains(pin.Net.SuperNet)
																   && !DirNets(block).Contains(pin.Net.SuperNet))
							{
								nonEnDirJtagReadable[i] = true;
							}
						}
					}

					// In each row where this net's node is not an output, the row's nodes are
					// scanned. A readable node that is an output in that row sets
					// foundJtagReadableOutput, and the callback then returns false.
					for (int i = 0; i < block.NumTruthTableRows; ++i)
					{
						TruthTableValue truthTableValue;
						block.GetNodeValueFromRowIndex(block.Nodes[index], i, out truthTableValue);
						if (!truthTableValue.IsOutput)
						{
							block.RunFuncOnTruthTableRow(i, (j, t) =>
							{
								if (nonEnDirJtagReadable[j] && t.IsOutput)
								{
									foundJtagReadableOutput = true;
									return false;
								}
								return true;
							});
						}
					}
					if (!foundJtagReadableOutput)
					{
						correctNodeOtherThanEnableOrDir = false;
					}

					// Check the ENABLE pin valid
					foreach (KeyValuePair<ILogicBlockNode, List<ILogicBlockNode>> enablePin in block.EnableControlNodes)
					{
						// Unlike the driver side, a pulled enable net counts as held disabled only
						// when its supernet is not JTAG accessible. Power or ground at the disable
						// level always counts.
						TTPinVal ttPinVal = block.DetermineDisableValue(enablePin.Key);
						foreach (ILogicBlockNode node in enablePin.Value)
						{
							if (node.LogicBlockRelevantNet.SuperNet == m_net.SuperNet)
							{
								NCNetBase sourceNet = enablePin.Key.LogicBlockRelevantNet;
								if (TTPinValExtensions.IsLow(ttPinVal))
								{
									if (sourceNet.Category == NetCategory.Ground ||
										(sourceNet.FloatValue == FloatValue.Pulldown && 
											!sourceNet.SuperNet.IsJtagAccessible)) //held disabled
									{
										correctNodeOtherThanEnableOrDir = false;
									}
								}
								else if (TTPinValExtensions.IsHigh(ttPinVal))
								{
									if (sourceNet.Category == NetCategory.Power ||
										(sourceNet.FloatValue == FloatValue.Pullup && 
											!sourceNet.SuperNet.IsJtagAccessible)) //held disabled
									{
										correctNodeOtherThanEnableOrDir = false;
									}
								}
							}
						}
					}

					// Check the DIR pin valid
					foreach (KeyValuePair<ILogicBlockNode, List<ILogicBlockNode>> dirPin in block.DirectionControlNodes)
					{
						foreach (ILogicBlockNode node in dirPin.Value)
						{
							if (node.LogicBlockRelevantNet.SuperNet == m_net.SuperNet)
							{
								try
								{
									// The DIR test follows the same pattern as the enable test. An
									// ArgumentException leaves the block's validity unchanged.
									TTPinVal ttPinVal = block.DetermineOutputDirectionValue(dirPin.Key, node);
									NCNetBase sourceNet = dirPin.Key.LogicBlockRelevantNet;
									if (TTPinValExtensions.IsLow(ttPinVal))
									{
										if (sourceNet.Category == NetCategory.Ground ||
											(sourceNet.FloatValue == FloatValue.Pulldown && 
											 !sourceNet.SuperNet.IsJtagAccessible)) //held as an output
										{
											correctNodeOtherThanEnableOrDir = false;
										}
									}
									else if (TTPinValExtensions.IsHigh(ttPinVal))
									{
										if (sourceNet.Category == NetCategory.Power ||
											(sourceNet.FloatValue == FloatValue.Pullup &&
											 !sourceNet.SuperNet.IsJtagAccessible)) //held as an output
										{
											correctNodeOtherThanEnableOrDir = false;
										}
									}
								}
								catch (ArgumentException) //pin can't be controlled, discount it from network
								{
									
								}
							}
						}
					}

					// The block already chosen as the net's driver is kept apart and ranked after
					// the non-forced blocks. Any other valid block is forced when one of its
					// output nets has a JTAG component with a preferred instruction.
					if (block == m_net.DefaultDriverLogicBlock)
					{
						if (correctNodeOtherThanEnableOrDir)
						{
							potentialDriverIsBlock = true;
						}
					}
					else if (correctNodeOtherThanEnableOrDir)
					{
						bool foundTAPPin = false;
						foreach (ILogicBlockNode node in block.OutputNodes)
						{
							foreach (NCPin pin in node.LogicBlockRelevantNet.AllConnectedPins)
							{
								if (pin.Component.IsJtagComponent && pin.Component.PreferredInstruction != PreferredDriver.NONE)
								{
									foundTAPPin = true;
								}
							}
						}

						if (foundTAPPin && correctNodeOtherThanEnableOrDir)
						{
							forcedBlocks.Add(block);
						}
						else if (correctNodeOtherThanEnableOrDir)
						{
							nonForcedBlocks.Add(block);
						}
					}
				}

				var prioritisedInputs = new List<NCDriver>();
				prioritisedInputs.AddRange(potentialPins.Select(p => new NCDriver(p)));
				prioritisedInputs.AddRange(driverPins.Select(p => new NCDriver(p)));
				prioritisedInputs.AddRange(nonForcedBlocks.Select(b => new NCDriver(b)));
				if (m_net.DefaultDriverLogicBlock != null && potentialDriverIsBlock)
				{
					prioritisedInputs.Add(new NCDriver(m_net.DefaultDriverLogicBlock));
				}
				prioritisedInputs.AddRange(forcedPins.Select(p => new NCDriver(p)));
				prioritisedInputs.AddRange(forcedBlocks.Select(b => new NCDriver(b)));

				externalPins.Sort(ExternalHardwareTestpointComparer.Instance);
				prioritisedInputs.AddRange(externalPins.Select(p => new NCDriver(p)));

				m_net.m_prioritisedInputs = prioritisedInputs;

				if (prioritisedInputs.Count > 0)
				{
					if (prioritisedInputs[0].IsPin)
					{
						m_net.DefaultInputPin = prioritisedInputs[0].Pin;
						m_net.DefaultInputLogicBlock = null;
					}
					else
					{
						m_net.DefaultInputPin = null;
						m_net.DefaultInputLogicBlock = prioritisedInputs[0].LogicBlock;
					}
				}
				else
				{
					m_net.DefaultInputLogicBlock = null;
					m_net.DefaultInputPin = null;
				}
			}

			/// <summary>
			/// Lazily filters the snapshot. BiDir blocks appear both here and in
			/// CompleteInputtingBlocks. completeBlocks must already be set, which
			/// CollectPotentialDefaultDriverBlockData does.
			/// </summary>
			private IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> CompleteOutputtingBlocks
			{
				get
				{
					return completeBlocks.Where(block => block.Value == NCLogicBlockIOType.Output || block.Value == NCLogicBlockIOType.BiDir);
				}
			}

			private IEnumerable<NCLogicBlock> CompleteInputtingBlocks
			{
				get
				{
					return (from block in completeBlocks
							where block.Value == NCLogicBlockIOType.Input || block.Value == NCLogicBlockIOType.BiDir
							select block.Key);
				}
			}

			/// <summary>
			/// Returns the supernets of the block's enable control nodes. Comparing supernets lets
			/// member nets of the same group match.
			/// </summary>
			private IEnumerable<NCNetBase> EnableNets(NCLogicBlock block)
			{
				return block.EnableControlNodes.Keys.Cast<ILogicBlockNode>().Select(n => n.LogicBlockRelevantNet.SuperNet);
			}

			private IEnumerable<NCNetBase> DirNets(NCLogicBlock block)
			{
				return block.DirectionControlNodes.Keys.Cast<ILogicBlockNode>( ).Select(n => n.LogicBlockRelevantNet.SuperNet);
			}

			/// <summary>
			/// Returns the providers whose value matches any of vals, each provider at most once
			/// because of the break. Disabled providers are included.
			/// </summary>
			private List<ConstantProviderBase> FindMatchingConstantProviders(params DriveValue[] vals)
			{
				List<ConstantProviderBase> providers = new List<ConstantProviderBase>();
				foreach (ConstantProviderBase cp in m_net.ConstantProviders)
				{
					for (int i = 0; i < vals.Length; i++)
					{
						if (cp.ConstantValue == vals[i])
						{
							providers.Add(cp);
							break;
						}
					}
				}
				return providers;
			}

			/// <summary>
			/// Adds one detail per provider with its location and description. The detail also
			/// carries the suppressor's SuppressWarnings flag, or false when the provider has no
			/// suppressor.
			/// </summary>
			protected void CreateWarningConstantVal(WarningId code, List<ConstantProviderBase> cps, params object[] args)
			{
				List<ErrorDetail> details = new List<ErrorDetail>();

				foreach (ConstantProviderBase cp in cps)
				{
					if (cp.Suppressor != null)
					{
						details.Add(new ErrorDetail(cp.Location, cp.Description, cp.Suppressor.SuppressWarnings));
					}
					else
					{
						details.Add(new ErrorDetail(cp.Location, cp.Description, false));
					}
				}

				AddWarning(details, code, null, args);
			}
		}
        #endregion

        #region Abstract Members

        /// <summary>
        /// Each concrete net kind implements these members. The pin, connector and logic-block
        /// collections here feed every check above.
        /// </summary>
        public abstract string DisplayName { get; }
        public abstract string Key { get; }
        public abstract NCCircuit Circuit { get; }
        public abstract IEnumerable<KeyValuePair<NCPin, FloatValue>> InternalPulls { get; }
        public abstract int InternalPullCount { get; }
        internal abstract bool SetFloatValue();
        public abstract int PullCount { get; }
        public abstract IEnumerable<NCPullConnector> PullConnectors { get; }
        public abstract IEnumerable<NCDiffTermConnector> DiffTermConnectors { get; }
        public abstract IEnumerable<NCBiasTermConnector> BiasTermConnectors { get; }
        public abstract int BiasTermConnectorCount { get; }
        public abstract IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> LogicBlocks { get; }
        public abstract IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> CompleteLogicBlocks { get; }
        public abstract int LogicBlockCount { get; }
        public abstract int CompleteLogicBlockCount { get; }
        internal abstract void DetermineNetCategory(AccessibilityContext context);
        public abstract bool IsPinConnected(NCPin pin);
        public abstract int ConnectedPinCount { get; }
        public abstract IEnumerable<NCPin> AllConnectedPins { get; }
        public abstract IEnumerable<NCPin> AllCoupledPins { get; }
        public abstract IEnumerable<NCPin> ConnectedInputPins { get; }
        public abstract IEnumerable<NCPin> ConnectedOutputPins { get; }
        public abstract IEnumerable<NCPin> ConnectedCoupledOutputPins { get; }
        public abstract IEnumerable<NCPin> ConnectedCoupledGroupedOutputPins { get; }
        public abstract IEnumerable<NCPin> ConnectedPinsWithName(string name);
        public abstract bool IsConnected(List<NCNetBase> nets);
        public abstract void OutputNetInformation(INetOutputVisitor visitor);
        internal abstract void ClearPinTypeCache();
        internal abstract void AddLogicBlock(NCLogicBlock block, NCLogicBlockIOType IODirection);
        internal abstract void RemoveLogicBlock(NCLogicBlock block);
        internal abstract void MarkLogicBlocksDirty();
        internal abstract IEnumerable<NCLogicBlock> DirControlLogicBlocks { get; }
        internal abstract IEnumerable<NCLogicBlock> EnableControlLogicBlocks { get; }
        public abstract IDescriptor ToDescriptor();

        #endregion

        #region Protected Members

        /// <summary>
        /// m_checks holds every check that CheckAll runs for this net. The four named fields keep
        /// direct handles to the checks that are also run on their own.
        /// </summary>
        protected MELMELIA.Errors.CheckWithStateCollection<PendingChecksCollection<NCNetBase>> m_checks = new MELMELIA.Errors.CheckWithStateCollection<PendingChecksCollection<NCNetBase>>();
        protected ICheckWithState<PendingChecksCollection<NCNetBase>> m_defaultDriverAndConstantNetCheck;
        protected ICheckWithState<PendingChecksCollection<NCNetBase>> m_defaultDeviceCheck;
        protected ICheckWithState<PendingChecksCollection<NCNetBase>> m_internalPullsCheck;
        protected ICheckWithState<PendingChecksCollection<NCNetBase>> m_pullConflictCheck;

        /// <summary>
        /// Observers attached to this net. ConstantNetFinalCode also attaches them to
        /// common-control scan cells.
        /// </summary>
        protected readonly MELMELIA.Errors.ErrorAndWarningObserverList m_observers = new MELMELIA.Errors.ErrorAndWarningObserverList();

        protected List<NCLogicBlock> m_dircontrolBlocks = new List<NCLogicBlock>();
        protected List<NCLogicBlock> m_encontrolBlocks = new List<NCLogicBlock>();

        internal HashSet<NCLogicBlock> ErrorBlocks = new HashSet<NCLogicBlock>();

        /// <summary>
        /// Registers six checks. DefaultDeviceCheck is added ahead of
        /// DefaultDriverAndConstantNetCheck, which reads the default device the first one stores.
        /// Checks exist on every net, but CheckAll and the Check helpers forward to the supernet.
        /// ChecksEnabled starts false, so no check runs until EnableChecks is called.
        /// </summary>
        protected NCNetBase( string name ) 
		{
            Name = name;

            m_defaultDeviceCheck = new DefaultDeviceCheck(this);
            m_checks.Add(m_defaultDeviceCheck);
            m_defaultDriverAndConstantNetCheck = new DefaultDriverAndConstantNetCheck(this);
            m_checks.Add(m_defaultDriverAndConstantNetCheck);
            m_internalPullsCheck = new InternalPullsCheck(this);
            m_checks.Add(m_internalPullsCheck);
            m_pullConflictCheck = new ConflictingPullCheck(this);
            m_checks.Add(m_pullConflictCheck);

			m_constantValue = DriveValue.Invalid;
            m_checks.Add(new ConnectorTypeCheck(this));
            m_checks.Add(new TermRefCheck(this));

			// The id is generated on the first read of Id, not during construction, so the
			// abstract Circuit property is read only after the derived object exists. With no
			// circuit the id is null.
			m_id = new Lazy<ushort?>(() => Circuit?.GenerateNewNetId());
        }
		#endregion

		public string Name { get; private set; }

        public event EventHandler< NameChangedEventArgs > NameChanged;

		public class NameChangedEventArgs : EventArgs
		{
			public NameChangedEventArgs( string oldName )
			{
				OldName = oldName;
			}

			public string OldName { get; set; }
		}

		/// <summary>
		/// Name is always assigned. NameChanged fires only when the name actually differs, and it
		/// carries the old name.
		/// </summary>
		public void RenameNet( string newName )
		{
			string oldName = Name;
			Name = newName;
			if ( oldName != newName )
			{
				if ( NameChanged != null )
				{
					NameChanged( this, new NameChangedEventArgs( oldName ) );
				}
			}

		}

		#region Net Accessibility Members

		public IEnumerable<ICheckWithState<PendingChecksCollection<NCNetBase>>> AllChecks
		{
			get
			{
				return m_checks.AsEnumerable();
			}
		}

        public bool ChecksEnabled { get; private set; }
	
        // this is set up by data classes, and identifies the far end of the supernet pull chain
        public NCNetBase SuperNet
        {
            get; 
            internal set;
        }

        public virtual NCCoupledNet CoupledNet
        {
            get
            {
                return m_coupledNet;
            }
            internal set
            {
                 m_coupledNet = value;
            }
        }

		/// <summary>
		/// Reads return the supernet's value. Setting goes through SetAccessibility with a fresh
		/// context and no pending queue, so any triggered checks run at once. Components are told
		/// only when the value changed.
		/// </summary>
		public NetAccessibility Accessibility
		{
			get
			{
				if (this == SuperNet)
				{
					return m_accessibility;
				}
				else
				{
					return SuperNet.m_accessibility;
				}
			}

			set
			{
				if (SetAccessibility(value, new AccessibilityContext(null)))
				{
					UpdateComponentAccessibility(null);
				}
			}
		}

		/// <summary>
		/// This net's own field, even on a member net whose Accessibility reads the supernet.
		/// </summary>
		internal NetAccessibility UnderlyingAccessibility
		{
			get
			{
				return m_accessibility;
			}
		}

		public NetCategory Category
		{
			get
			{
				if (this == SuperNet)
				{
					return m_category;
				}
				else
				{
					return SuperNet.m_category;
				}
			}

			set
			{
				SetCategory(value, new AccessibilityContext(null));
			}
		}

		public bool IsCategorised
		{
			get
			{
				return Category != NetCategory.Unclassified && Category != NetCategory.NotConnected;
			}
		}

		/// <summary>
		/// This net's own field. SetCategory and ConflictingCategoriesCheck use it on member nets,
		/// whose Category reads the supernet's value.
		/// </summary>
		internal NetCategory UnderlyingCategory
		{
			get
			{
				return m_category;
			}
			set
			{
				m_category = value;
			}
		}

		internal bool DirectlySetTrst { get; private set; }

		/// <summary>
		/// Reads the supernet's DirectlySetTrst, but the setter writes this net's own flag. So a
		/// value set on a member net is seen only through DirectlySetTrst.
		/// </summary>
		public virtual bool IsTrstNet
		{
			get
			{
				if (this == SuperNet)
				{
					return DirectlySetTrst;
				}
				else
				{
					return SuperNet.IsTrstNet;
				}
			}
			set
			{
				DirectlySetTrst = value;
			}
		}

		public bool NetCategorySetExternally { get; protected set; }

		/// <summary>
		/// Read-only here; SetDefaultDriverPin writes it so that pin and block stay mutually
		/// exclusive and dependants are notified.
		/// </summary>
		public NCPin DefaultDriverPin
		{
			get
			{
				if (this == SuperNet)
				{
					return m_defaultDriver;
				}
				else
				{
					return SuperNet.m_defaultDriver;
				}
			}
		}

		/// <summary>
		/// A read-only view of the supernet's list, which the driver check replaces on every run.
		/// </summary>
		public IEnumerable<NCDriver> PrioritisedDrivers
		{
			get
			{
				if (this == SuperNet)
				{
					return m_prioritisedDrivers.AsReadOnly();
				}
				else
				{
					return SuperNet.PrioritisedDrivers;
				}
			}
		}

		public IEnumerable<NCDriver> PrioritisedInputs
		{
			get
			{
				if (this == SuperNet)
				{
					return m_prioritisedInputs.AsReadOnly();
				}
				else
				{
					return SuperNet.PrioritisedInputs;
				}
			}
		}

		/// <summary>
		/// Returns true only when this net is the supernet and the value changed. On the supernet
		/// the value is stored, and the driver of each net on the output side of an input or
		/// bidirectional complete block is rechecked, at once or through context.Pending. On a
		/// member net nothing is stored; the supernet's accessibility is recomputed instead. Pull
		/// connectors and the coupled net are rechecked after any change.
		/// </summary>
		protected bool SetAccessibility(NetAccessibility value, AccessibilityContext context)
		{
			if (value == Accessibility)
			{
				return false;
			}

			bool ok = false;

			if (this == SuperNet)
			{
				m_accessibility = value;
				ok = true;

				if (LogicBlockCount > 0)
				{

					// The consanguine nets are the outputs, on other supernets, of blocks that
					// read this net. For example, a buffer that reads this net and drives net B
					// makes B consanguine.
					var consanguineNets = from block in CompleteLogicBlocks
										  where block.Value == NCLogicBlockIOType.Input || block.Value == NCLogicBlockIOType.BiDir
										  from node in block.Key.Nodes.Cast<ILogicBlockNode>()
										  where node.LogicBlockRelevantNet.SuperNet != SuperNet
										  where block.Key.OutputNodes.Contains(node)
										  select node.LogicBlockRelevantNet;

					foreach (NCNetBase net in consanguineNets.Distinct())
					{
						if (net.ChecksEnabled)
						{
							if (context.Pending == null)
							{
								net.m_defaultDriverAndConstantNetCheck.Check();
							}
							else
							{
								context.Pending.Add(net, net.m_defaultDriverAndConstantNetCheck);
							}
						}
					}
				}
			}
			else
			{
				SuperNet.DetermineNetAccessibility(context);
			}

			foreach (NCPullConnector pc in SuperNet.PullConnectors)
			{
				pc.Check();
			}

			if (SuperNet.CoupledNet != null)
			{
				CoupledNet.CheckAll(context.Pending);
			}

			return ok;
		}

        /// <summary>
        /// Notifies each connected component once, removing duplicates by display name.
        /// </summary>
        protected void UpdateComponentAccessibility( PendingChecksCollection< NCNetBase > pending )
        {
			List<string> counter = new List<string>();
			foreach ( NCPin pin in AllConnectedPins )
			{
				if ( !counter.Contains( pin.Component.DisplayName ) )
				{
					pin.Component.NetAccessibilityChanged( pending );
					counter.Add( pin.Component.DisplayName );
				}
			}
        }

		// Allows us to implement something that behaves like a power net for every test except LogicBlockCode
		protected virtual bool RebuildLogicOnCategoryChange
		{
			get
			{
				return true;
			}
		}

		#endregion

        #region Net Category Members

		/// <summary>
		/// Does nothing when value equals the current supernet category. On the supernet the value
		/// is stored, and checks run at once when enabled and no queue is in use. Moving to power
		/// or ground first clears TAP categories on NCSuperNet members. On a member net only the
		/// underlying category is stored, then the supernet re-derives its own. Floats, pulls, the
		/// coupled net, logic blocks and test coverage are updated afterwards.
		/// </summary>
		protected void SetCategory(NetCategory value, AccessibilityContext context)
		{
			if (value == Category)
			{
				return;
			}

			// The XOR makes rebuildNeeded true only when exactly one of the old and new categories
			// is power or ground. For example, Unclassified to Ground rebuilds, but Power to
			// Ground does not.
			bool rebuildNeeded = ((value.IsPowerGround() ^ Category.IsPowerGround()) && RebuildLogicOnCategoryChange);
			bool checkPullsAndFloatValue = false;
			bool testCoverageRecalculationNeeded = value != Category;

			if (this == SuperNet)
			{
				if (value.IsPowerGround() || m_category.IsPowerGround())
				{
					checkPullsAndFloatValue = true;
				}

				if (value.IsPowerGround())
				{
					NCSuperNet This = this as NCSuperNet;
					if (This != null)
					{
						This.ClearTAPCategoryOnMemberNets();
					}
				}

				m_category = value;

				// If checks enabled and not done as part of a combined pending check (e.g. in net accessibility),
				// run them now as the standard way of running post-change net checks
				if (ChecksEnabled && context.Pending == null)
				{
					CheckAll(context.Pending);
				}
			}
			else
			{

				if (UnderlyingCategory.IsPowerGround() || value.IsPowerGround())
				{
					checkPullsAndFloatValue = true;
				}
				m_category = value;
				SuperNet.DetermineNetCategory(context);
			}

			if (checkPullsAndFloatValue)
			{
				EvaluatePulledNetFloats();
			}
			foreach (NCPullConnector pc in SuperNet.PullConnectors)
			{
				pc.Check();
			}

			if (SuperNet.CoupledNet != null)
			{
				CoupledNet.CheckAll(context.Pending);
			}

			if (rebuildNeeded)
			{
				RebuildLogicBlocks();
			}

			if (testCoverageRecalculationNeeded)
			{
				var logicBlocks = from block in SuperNet.LogicBlocks
								  where block.Key.BlockComplete
								  select block;
				foreach (var block in logicBlocks)
				{
					block.Key.TestCoverageRecalculationNeeded = true;
				}
			}
		}

		//net category changed meaning logic devices must be updated
		private void RebuildLogicBlocks()
		{
			if (!LogicBlocks.Any())
			{
				return;
			}

			// Leaf blocks are marked for update. Blocks with sub-blocks are marked for
			// destruction, and their sub-blocks are updated in their place.
			// Circuit.UpdateLogicBlocks then acts on these flags.
			List<NCLogicBlock> blocksWithSubBlocks = new List<NCLogicBlock>();
			List<NCLogicBlock> lowestBlocks = new List<NCLogicBlock>();

			foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> block in LogicBlocks)
			{
				if (block.Key.SubBlocks.Count == 0)
				{
					lowestBlocks.Add(block.Key);
				}
				else
				{
					blocksWithSubBlocks.Add(block.Key);
				}
			}

			foreach (NCLogicBlock block in blocksWithSubBlocks)
			{
				lowestBlocks.AddRange(block.SubBlocks);
				block.NeedsDestroying = true;
			}

			foreach (NCLogicBlock block in lowestBlocks)
			{
				block.NeedsUpdate = true;
			}

			Circuit.UpdateLogicBlocks();
		}

		// Recalculates the float values from the source of it, as it is linked to the supernet level
		private void EvaluatePulledNetFloats()
		{
			foreach (NCPullConnector pc in SuperNet.PullConnectors) //for all pull up/down nets
			{
				// For each pull connector, the net at the far end (on the first pin not on this
				// net) re-evaluates its float. After that this net re-evaluates its own, unless it
				// is power or ground.
				foreach (var pin in pc.Pins)
				{
					if (!IsPinConnected(pin))
					{
						pin.Net.EvaluateFloatValue();
						break;
					}
				}
			}
			if (!IsPowerGround)
			{
				EvaluateFloatValue();	//Pull value just set
			}
		}

		/// <summary>
		/// Clears the driver pin (notifying dependants through state), the input pin and both
		/// prioritised lists in place.
		/// </summary>
		internal void ClearDriversAndInputs(PendingChecksCollection<NCNetBase> state)
		{
			SetDefaultDriverPin(null, state);
			DefaultInputPin = null;
			m_prioritisedDrivers.Clear();
			m_prioritisedInputs.Clear();
		}

		/// <summary>
		/// Writes the supernet's driver pin. A non-null pin clears DefaultDriverLogicBlock first,
		/// keeping pin and block mutually exclusive. On a change, device-bus observers are
		/// notified. Each net on the output side of this supernet's input or bidirectional complete
		/// blocks is also asked to recheck its driver, queued in state or at once when state is
		/// null. This cascade is how a driver change spreads through logic.
		/// </summary>
		internal void SetDefaultDriverPin(NCPin value, PendingChecksCollection<NCNetBase> state)
		{
			bool changed = !(DefaultDriverPin == value);

			if (value != null)
			{
				DefaultDriverLogicBlock = null;
			}

			if (this == SuperNet)
			{
				m_defaultDriver = value;
			}
			else
			{
                SuperNet.m_defaultDriver = value;
			}

			if (changed)
			{
				RaiseDefaultDriverChanged();

				var logicBlocks = from l in SuperNet.CompleteLogicBlocks
								  where l.Value == NCLogicBlockIOType.BiDir || l.Value == NCLogicBlockIOType.Input
								  select l;

				foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> l in logicBlocks)
				{
					foreach(ILogicBlockNode node in l.Key.OutputNodes)
					{
						if (node.LogicBlockRelevantNet.SuperNet != SuperNet)
						{
							node.LogicBlockRelevantNet.CheckDefaultDriverAndConstantNet(state);
						}
					}
				}
			}
		}

		public NCLogicBlock DefaultDriverLogicBlock
		{
			get
			{
				if (this == SuperNet)
				{
					return m_defaultDriverLogicBlock;
				}
				else
				{
                    return SuperNet.m_defaultDriverLogicBlock;
				}
			}

			// Don't make this public - input and driver setting needs to be done in Superior net classes like DefaultDriverAndConstantNetCheck
			internal set
			{
				// Setting a non-null block clears the pin with a null state, so nets that depend
				// on the pin are rechecked at once.
				bool changed = !( m_defaultDriverLogicBlock == value );
				if ( value != null )
				{
					SetDefaultDriverPin( null, null );
				}

                if (this == SuperNet)
                {
                    m_defaultDriverLogicBlock = value;
                }
                else
                {
                    SuperNet.m_defaultDriverLogicBlock = value;
                }

				if ( changed )
				{
					RaiseDefaultDriverChanged();
				}
			}
		}

		/// <summary>
		/// The device-bus observers are held in a HashSet, so attaching the same observer twice
		/// registers it once.
		/// </summary>
		public void Attach( IDeviceBusObserver observer )
		{
			m_deviceBusObservers.Add( observer );
		}

		public void Detach( IDeviceBusObserver observer )
		{
			m_deviceBusObservers.Remove( observer );
		}

		/// <summary>
		/// Pin and block inputs are mutually exclusive: setting either one to non-null clears the
		/// other, and a change notifies observers.
		/// </summary>
		public NCPin DefaultInputPin
		{
			get
			{
				if (this == SuperNet)
				{
                    return m_defaultInput;
				}
				else
				{
					return SuperNet.m_defaultInput;
				}
			}

			set
			{
				bool changed = !(m_defaultInput == value);

				if (value != null)
				{
					DefaultInputLogicBlock = null;
				}

                if (this == SuperNet)
                {
                    m_defaultInput = value;
                }
                else
                {
                    SuperNet.m_defaultInput = value;
                }

				if (changed)
				{
					RaiseDefaultInputChanged();
				}
			}
		}

		public NCLogicBlock DefaultInputLogicBlock
		{
			get
			{
				if (this == SuperNet)
				{
					return m_defaultInputLogicBlock;
				}
				else
				{
                    return SuperNet.m_defaultInputLogicBlock;
				}
			}

			set
			{
				bool changed = !(m_defaultInputLogicBlock == value);

				if (value != null)
				{
					DefaultInputPin = null;
				}

                if (this == SuperNet)
                {
                    m_defaultInputLogicBlock = value;
                }
                else
                {
                    SuperNet.m_defaultInputLogicBlock = value;
                }

				if (changed)
				{
					RaiseDefaultInputChanged();
				}
			}
		}

        /// <summary>
        /// Read-only here; DefaultDeviceCheck writes m_defaultDevice.
        /// </summary>
        public NCComponent DefaultDevice
        {
            get
            {
                if (this == SuperNet)
                {
                    return  m_defaultDevice;
                }
                else
                {
                    return  SuperNet.m_defaultDevice;
                }
            }
        }

		/// <summary>
		/// Works on the supernet. With pull connectors, the far-end net of each connector sets its
		/// float, then this net derives its own through SetFloatValue, whose result is returned.
		/// With only internal pulls, the first non-None value is used, or None when
		/// InternalPullsCheck finds a conflict. With neither, the float and its source become None.
		/// The result is true unless SetFloatValue fails.
		/// </summary>
		public bool EvaluateFloatValue()
		{
			bool ok = true;

			if (this != SuperNet)
			{
                return SuperNet.EvaluateFloatValue();
			}

			if (PullCount > 0)
			{
				foreach (NCPullConnector con in PullConnectors)
				{
					if (con.FromNet.SuperNet == SuperNet)
					{
						con.ToNet.SetFloatValue();
					}
					else
					{
						con.FromNet.SetFloatValue();
					}
				}

				ok = SetFloatValue();
			}
			else if (InternalPullCount > 0)
			{
				FloatValue commonValue = FloatValue.None;

				foreach (KeyValuePair<NCPin, FloatValue> p in InternalPulls)
				{
					if (p.Value != FloatValue.None)
					{
						commonValue = p.Value;
						break;
					}
				}

				// Non-conflicting internal pull becomes none when close to conflicting pull
				FloatSetBy = FloatSource.Internal;
				// FloatSetBy is set to Internal before the check because InternalPullsCheck
				// compares pulls only when the float source is Internal.
				if (!m_internalPullsCheck.Check())
				{
					commonValue = FloatValue.None;
				}

				// The FloatValue setter marks the source as External, so FloatSetBy is set back to
				// Internal right after it.
				FloatValue = commonValue;
				FloatSetBy = FloatSource.Internal;
			}
			else
			{
				FloatValue = FloatValue.None;
				FloatSetBy = FloatSource.None;
			}

			return ok;
		}

		/// <summary>
		/// The setter always writes the supernet's value and marks its source External.
		/// </summary>
		public FloatValue FloatValue
		{
			get
			{
				if (this == SuperNet)
				{
					return m_floatValue;
				}
				else
				{
					return SuperNet.m_floatValue;
				}
			}

			protected set
			{
				if (this == SuperNet)
				{
					m_floatValue = value;
					m_floatSetBy = FloatSource.External;
				}
				else
				{
					SuperNet.m_floatValue = value;
					SuperNet.m_floatSetBy = FloatSource.External;
				}
				
			}
		}

		/// <summary>
		/// The setter writes this net's own field. It also passes the value to the supernet when
		/// the value is External, or when the supernet's current source is already Internal. For
		/// example, a member set to Internal while the supernet source is None leaves the supernet
		/// at None.
		/// </summary>
		public FloatSource FloatSetBy
		{
			get
			{
				if (this == SuperNet)
				{
					return m_floatSetBy;
				}
				else
				{
					return SuperNet.FloatSetBy;
				}
			}
			set
			{
				m_floatSetBy = value;
				if (this != SuperNet)
				{
					if (value == FloatSource.External || (FloatSetBy == FloatSource.Internal && SuperNet.FloatSetBy != FloatSource.External))
					{
						SuperNet.FloatSetBy = value;
					}
				}
			}
		}

		#endregion

		public NCNetBase BiasTerminatedTo
		{
			get
			{
				// Only the first bias termination connector is used, and whichever end is not on
				// this net is returned. The result is null when the net is categorised or has no
				// connector.
				NCBiasTermConnector conn = BiasTermConnectors.FirstOrDefault();
				// only halves maintain the ability to be terminated to other halves, so bias only valid for power/ground
				if ( conn != null && Category == NetCategory.Unclassified )
				{
					if ( IsPinConnected( conn.From ) )
					{
						return conn.To.Net;
					}
					else
					{
						return conn.From.Net;
					}
				}

				return null;
			}
		}

		public bool DftClassified
		{
			get
			{
				if (this == SuperNet)
				{
					return m_dftClassified;
				}
				else
				{
					return SuperNet.m_dftClassified;
				}
			}
			set
			{
				if (this == SuperNet)
				{
					m_dftClassified = value;
				}
				else
				{
					SuperNet.m_dftClassified = value;
				}
			}
		}

		/// <summary>
		/// Each net has its own flag. NCNetBaseCheck.Check reads it for the net that owns the
		/// check, and CheckAll reads it on the supernet.
		/// </summary>
		public void DisableChecks()
		{
			ChecksEnabled = false;
		}

		public void EnableChecks()
		{
			ChecksEnabled = true;
		}

		public void RunAllChecks()
		{
			CheckAll(null);
		}

		/// <summary>
		/// The getter reads the supernet's value. The setter writes both this net's field and the
		/// supernet's field.
		/// </summary>
		public bool DontTouch
		{
            get
            {
                if (this == SuperNet)
                {
                    return m_dontTouch;
                }
                else
                {
                    return SuperNet.m_dontTouch;
                }
            }
			internal set
			{
                m_dontTouch = value;

                if (this != SuperNet)
                {
                    SuperNet.m_dontTouch = value;
                }
			}
		}

		#region Constant Values

		public virtual DriveValue ConstantValue
		{
            get
            {
                if (this == SuperNet)
                {
                    return m_constantValue;
                }
                else
                {
                    return SuperNet.m_constantValue;
                }
            }
		}

		public virtual ConstProviderPriority ConstantValueSourcePriority
		{
            get
            {
                if (this == SuperNet)
                {
                    return m_constantSourcePriority;
                }
                else
                {
                    return SuperNet.m_constantSourcePriority;
                }
            }
		}

		/// <summary>
		/// True for any resolved value other than Invalid, Input included.
		/// </summary>
		public virtual bool IsConstantNet
		{
            get
            {
                if (this == SuperNet)
                {
                    return m_constantValue != DriveValue.Invalid;
                }
                else
                {
                    return SuperNet.IsConstantNet;
                }
            }
		}

		public virtual IEnumerable<ConstantProviderBase> ConstantProviders
		{
            get
            {
                if (this == SuperNet)
                {
                    return m_constants;
                }
                else
                {
                    return SuperNet.ConstantProviders;
                }
            }
		}

		// Lets you get a list of const data that doesn't recursively go down the hierarchy, which supernets
		// must use to calculate the real ConstantProviders collection.
		internal virtual IEnumerable<ConstantProviderBase> DirectlyAttachedConstantProviders
		{
			get
			{
				return m_constants.AsReadOnly();
			}
		}

		#region Const and driver text formatting for legacy screens that can't be modified to the tooltip style
		/// <summary>
		/// Lists enabled providers as "pin - disable" when the value is Input, and "pin - enable"
		/// for any other value. A non-null jtagPinName is inserted in brackets after the pin name,
		/// for example "R5(TDI) - enable".
		/// </summary>
		public IEnumerable<string> FormattedConstantProviders( string jtagPinName )
		{
			if ( jtagPinName == null )
			{
				return from cp in ConstantProviders
					   where cp.ConstantProviderIsDisabled == false
					   select
						   string.Format( "{0} - {1}",
										  cp.ConstantPin.DisplayName,
										  ( cp.ConstantValue == DriveValue.Input ? "disable" : "enable" ) );
			}
			else
			{
				return from cp in ConstantProviders
						   where cp.ConstantProviderIsDisabled == false
						   select
							   string.Format( "{0}({1}) - {2}",
											  cp.ConstantPin.DisplayName,
											  jtagPinName,
											  ( cp.ConstantValue == DriveValue.Input ? "disable" : "enable" ) );
			}
		}
		#endregion

		#endregion

		#region Net Category Members

		/// <summary>
		/// SeenNets makes recursion through coupled nets and supernets visit each net once per
		/// pass. The coupled net is handled first, and a member net hands off to its supernet. A
		/// categorised supernet gets Unclassified accessibility plus its external flag; an
		/// uncategorised one derives accessibility from its pins. Components are notified when
		/// either value changed.
		/// </summary>
		internal virtual void DetermineNetAccessibility( AccessibilityContext context )
		{
			if ( context.SeenNets.Contains( this ) )
			{
				return;
			}

			context.SeenNets.Add( this );
			if (CoupledNet != null)
			{
				CoupledNet.DetermineNetAccessibility(context);
			}

			if ( this != SuperNet )
			{
				SuperNet.DetermineNetAccessibility( context );
			}
			else
			{
				if ( IsCategorised )
				{
					// The underlying accessilbity is always 'unclassified' for categorised nets, but the overall
					// accessibility may still depend on pin types if e.g. this is a hierarchy net that isn't selectable
					// from the jtag capable points, but may be pullable by devices on the net to another net
					bool status = SetAccessibility( NetAccessibility.Unclassified, context );
					status |= SetIsExternallyAccessible();
					if ( status )
					{
						UpdateComponentAccessibility( context.Pending );
					}
				}
				else
				{
					UpdateAccessibilityFromPins( context );
				}
			}
		}

		internal void UpdateAccessibilityFromPins( AccessibilityContext context )
		{
			NetAccessibility value = DetermineAccessFromAllConnectedPins();

			bool status = SetAccessibility( value, context );
			status |= SetIsExternallyAccessible();
			if ( status )
			{
				UpdateComponentAccessibility( context.Pending );
			}
		}

		/// <summary>
		/// Starts at OnlyJTAG. It rises to Controllable for a JTAG component's non-JTAG pins and
		/// for typed non-JTAG components. A component whose type is the default NCCompType value
		/// sets Partial directly. With no pin that is a JTAG pin or grouped with one, the result is
		/// NoAccess. The comparisons depend on the declaration order of NetAccessibility. For
		/// example, a JTAG-capable pin followed last by an untyped component's pin gives Partial.
		/// </summary>
		private NetAccessibility DetermineAccessFromAllConnectedPins()
		{
			bool jtagCapableDevices = false;
			NetAccessibility value = NetAccessibility.OnlyJTAG;
			foreach ( NCPin pin in AllConnectedPins )
			{
				if ( pin.Component.IsJtagComponent )
				{
					if ( pin.IsJtagPinOrGroupedWithJtagPin )
					{
						jtagCapableDevices = true;
					}
					else if ( value < NetAccessibility.Controllable )
					{
						value = NetAccessibility.Controllable;
					}
				}
				else if ( pin.Component.ComponentType == default( NCCompType ) )
				{
					value = NetAccessibility.Partial;
				}
				else if ( value < NetAccessibility.Controllable )
				{
					value = NetAccessibility.Controllable;
				}
			}

			if ( !jtagCapableDevices )
			{
				value = NetAccessibility.NoAccess;
			}
			return value;
		}

		internal void DetermineNetCategory(PendingChecksCollection<NCNetBase> state)
		{
			DetermineNetCategory(new AccessibilityContext(state));
		}

		internal void DetermineNetAccessibility(PendingChecksCollection<NCNetBase> state)
		{
			DetermineNetAccessibility(new AccessibilityContext(state));
		}

		public bool IsPowerGround
		{
			get
			{
				return Category.IsPowerGround();
			}
		}

		public bool IsTermRef
		{
			get
			{
				return Category.IsTermRef();
			}
		}

		/// <summary>
		/// Uses this net's own category and accessibility fields rather than the supernet's. Since
		/// DetermineNetAccessibility gives categorised supernets Unclassified accessibility, a
		/// categorised supernet is never JTAG accessible here.
		/// </summary>
		public bool IsJtagAccessible
		{
			get
			{
                switch (m_category)
				{
					case NetCategory.Power:
					case NetCategory.Ground:
					case NetCategory.TerminationRef:
						return false;
				}
				switch (m_accessibility)
				{
					case NetAccessibility.Unclassified:
					case NetAccessibility.NoAccess:
						return false;
				}
				return true;
			}
		}

		internal bool IsNetAccessible(AccessibilityContext context)
		{
			return SuperNet.IsAccessible(context);
		}

		/// <summary>
		/// A NoAccess net can still be reached when one of its logic blocks is JTAG accessible.
		/// Other inaccessible states are not rescued.
		/// </summary>
		internal bool IsAccessible(AccessibilityContext context)
		{
			if (IsJtagAccessible || IsExternallyAccessible)
			{
				return true;
			}
			if (m_accessibility == NetAccessibility.NoAccess)
			{
				foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> lBlock in LogicBlocks)
				{
					if (lBlock.Key.IsJtagAccessible(context))
					{
						return true;
					}
				}
			}

			return false;
		}

		internal bool IsAccessible(PendingChecksCollection<NCNetBase> pending)
		{
			return IsAccessible(new AccessibilityContext(pending));
		}

		internal bool IsCoupledNetAccessible(AccessibilityContext context)
		{
			return CoupledNet?.IsNetAccessible(context) ?? false;
		}

		/// <summary>
		/// Returns whether IsExternallyAccessible changed. The circuit is found through the first
		/// connected pin; with no pins, no board, or no external hardware in the circuit, the flag
		/// is set false and false is returned. Power, ground and termination reference nets are
		/// never externally accessible. Other nets are externally accessible when any pin's board
		/// is external hardware.
		/// </summary>
		protected bool SetIsExternallyAccessible()
		{
			bool oldValue = IsExternallyAccessible;
			NCPin firstPin = AllConnectedPins.FirstOrDefault();
			if ( firstPin == null || firstPin.Component.Board == null || !firstPin.Component.Board.Circuit.AnyExternalHardware )
			{
				IsExternallyAccessible = false;
				return false;
			}

            switch (m_category)
			{
				case NetCategory.Power:
				case NetCategory.Ground:
				case NetCategory.TerminationRef:
					IsExternallyAccessible = false;
					break;
				default:
					IsExternallyAccessible =
						AllConnectedPins.Any( p => p.Component.Board != null && p.Component.Board.IsExternalHardware );
					break;
			}

			bool changed = oldValue != IsExternallyAccessible;
			return changed;
		}

		public bool IsExternallyAccessible { get; private set; }

		public bool IsReadableDirectlyFromJTAG
		{
			get
			{
				return ConnectedInputPins.Any( p => !p.Component.Board.IsExternalHardware );
			}
		}

		/// <summary>
		/// Also true when a block reading this net outputs to another supernet that has a
		/// non-external input pin. Power and ground target nets are excluded.
		/// </summary>
		public bool IsPotentiallyReadable
		{
			get
			{
				// Check to see if any logic blocks reading from this net output to a net that can be read directly
				bool extraConnections = (from block in CompleteLogicBlocks
										 where block.Value == NCLogicBlockIOType.Input || block.Value == NCLogicBlockIOType.BiDir
										 from node in block.Key.Nodes.Cast<ILogicBlockNode>()
										 where node.LogicBlockRelevantNet.SuperNet != SuperNet
										 where block.Key.OutputNodes.Contains(node)
										 where node.LogicBlockRelevantNet.IsReadableDirectlyFromJTAG
										 where !node.LogicBlockRelevantNet.IsPowerGround //avoid huge amounts logic processing with ground as accessible driver
										 select node).Any();

				return IsReadableDirectlyFromJTAG || extraConnections;
			}
		}

		public bool IsWriteableDirectlyFromJTAG
		{
			get
			{
				return ConnectedOutputPins.Any( p => !p.Component.Board.IsExternalHardware );
			}
		}

		/// <summary>
		/// Also true when an output or bidirectional block has an input node on another,
		/// uncategorised supernet with a non-external output pin.
		/// </summary>
		public bool IsWriteable
		{
			get
			{
				bool extraConnections = (from block in CompleteLogicBlocks
										 where block.Value == NCLogicBlockIOType.Output || block.Value == NCLogicBlockIOType.BiDir
										 from node in block.Key.Nodes.Cast<ILogicBlockNode>()
										 where node.LogicBlockRelevantNet.SuperNet != SuperNet
										 where block.Key.InputNodes.Contains(node)
										 where !node.LogicBlockRelevantNet.IsCategorised
										 where node.LogicBlockRelevantNet.IsWriteableDirectlyFromJTAG
										 select node).Any();

				return IsWriteableDirectlyFromJTAG || extraConnections;
			}
		}

		/// <summary>
		/// Resets the category and re-derives it, then resets the accessibility and re-derives it.
		/// Category comes first because accessibility depends on IsCategorised. Each setter runs
		/// its follow-up checks with no pending queue.
		/// </summary>
		public void Reclassify()
		{
			Category = NetCategory.Unclassified;
			DetermineNetCategory( new AccessibilityContext( null ) );
			Accessibility = NetAccessibility.Unclassified;
			DetermineNetAccessibility( new AccessibilityContext( null ) );
		}
		#endregion

		public int ConnectedOutputPinCount
		{
			get
			{
				return ConnectedOutputPins.Count();
			}
		}

		#region New terminology accessors

		// public so plugins can use them
		public virtual IEnumerable<NCPin> ConnectedGroupedOutputPins
		{
			get
			{
				// Pins of type Grouped whose grouped pin has an output scan cell.
				return AllConnectedPins.Where(p => p.Type == NCPinType.Grouped && p.GroupedPin.ScanCellO != null);
			}
		}

		public virtual IEnumerable<NCPin> ConnectedGroupedInputPins
		{
			get
			{
				return AllConnectedPins.Where(p => p.Type == NCPinType.Grouped && p.GroupedPin.ScanCellI != null);
			}
		}

        public bool HasConnectedTestDevices
        {
            get
            {
                return AllConnectedPins.Any(p => p.Component.ComponentType.IsTestComponent());
            }
        }
		public virtual bool HasACPins
		{
			get
			{
				return AllConnectedPins.Any(p => p.IsACPin);
			}
		}

		#endregion

		/// <summary>
		/// Type tests run in the order NCNet, NCSuperNet, NCCoupledNet, and the first match wins. A
		/// net of none of these types runs no action, and the generic form returns default(T).
		/// </summary>
		public void SwitchType(Action<NCNet> simpleNetAction, Action<NCSuperNet> superNetAction, Action<NCCoupledNet> coupledNetAction)
		{
			if (this is NCNet)
			{
				simpleNetAction(this as NCNet);
			}
			else if (this is NCSuperNet)
			{
				superNetAction(this as NCSuperNet);
			}
			else if (this is NCCoupledNet)
			{
				coupledNetAction(this as NCCoupledNet);
			}
		}

		public T SwitchType<T>(Func<NCNet, T> simpleNetAction, Func<NCSuperNet, T> superNetAction, Func<NCCoupledNet, T> coupledNetAction)
		{
			if (this is NCNet)
			{
				return simpleNetAction(this as NCNet);
			}
			else if (this is NCSuperNet)
			{
				return superNetAction(this as NCSuperNet);
			}
			else if (this is NCCoupledNet)
			{
				return coupledNetAction(this as NCCoupledNet);
			}

			return default(T);
		}

		public bool HasConnectedOutputPins
		{
			get
			{
				return ConnectedOutputPins.Any();
			}
		}

		#region Data Handling
		public bool HasDirControlLogicBlocks
		{
			get
			{
				return DirControlLogicBlocks.Any();
			}
		}

		public bool HasEnableControlLogicBlocks
		{
			get
			{
				return EnableControlLogicBlocks.Any();
			}
		}

		internal virtual void AddDirControlLogicBlock( NCLogicBlock block )
		{
			m_dircontrolBlocks.Add( block );
		}

		internal virtual bool RemoveDirControlLogicBlock( NCLogicBlock block )
		{
			return m_dircontrolBlocks.Remove( block );
		}

		internal virtual void AddEnableControlLogicBlock( NCLogicBlock block )
		{
			m_encontrolBlocks.Add( block );
		}

		internal virtual bool RemoveEnableControlLogicBlock( NCLogicBlock block )
		{
			return m_encontrolBlocks.Remove( block );
		}

		#endregion

		#region Check Management

		/// <summary>
		/// Each helper here forwards to the supernet, so checks registered on a member net are
		/// never run through these methods.
		/// </summary>
		internal void ClearAllChecks()
		{
			if (SuperNet == this)
			{
				m_checks.ClearAll();
			}
			else
			{
				SuperNet.ClearAllChecks();
			}
		}

		/// <summary>
		/// Clears every check's previous result, runs all checks with the given queue, and then
		/// checks the pull connectors. Nothing runs while checks are disabled.
		/// </summary>
		internal void CheckAll(PendingChecksCollection<NCNetBase> netsStillToCheck)
		{
			if (SuperNet == this)
			{
				if (ChecksEnabled)
				{
					m_checks.ClearAll();
					m_checks.CheckAll(netsStillToCheck);

					foreach ( NCPullConnector pc in PullConnectors )
					{
						pc.Check();
					}
				}
			}
			else
			{
				SuperNet.CheckAll(netsStillToCheck);
			}
		}

		/// <summary>
		/// A null state runs the check at once; otherwise the check is queued in state under this
		/// net.
		/// </summary>
		internal void CheckDefaultDriverAndConstantNet(PendingChecksCollection<NCNetBase> state = null)
		{
			if (SuperNet == this)
			{
				if (state == null)
				{
					m_defaultDriverAndConstantNetCheck.Check();
				}
				else
				{
					state.Add(this, m_defaultDriverAndConstantNetCheck);
				}
			}
			else
			{
				SuperNet.CheckDefaultDriverAndConstantNet(state);
			}
		}

        internal void CheckDefaultDevice()
        {
            if (SuperNet == this)
            {
                m_defaultDeviceCheck.Check();
            }
            else
            {
                SuperNet.CheckDefaultDevice();
            }
        }

        internal bool CheckConflictingPulls()
        {
            if (SuperNet == this)
            {
                return m_pullConflictCheck.Check();
            }
            else
            {
                return SuperNet.CheckConflictingPulls();
            }
        }

		#endregion

		#region Device Bus Members

		private readonly HashSet<IDeviceBusObserver> m_deviceBusObservers = new HashSet<IDeviceBusObserver>();
		// Fix for sharing const data objects is that we set these values on the supernet objects, and overload accessors accordingly.
        private DriveValue m_constantValue = DriveValue.Invalid;
        /// <summary>
        /// The driver check replaces these lists on each run, and ClearDriversAndInputs empties
        /// them in place.
        /// </summary>
        private List<NCDriver> m_prioritisedDrivers = new List<NCDriver>();
        private List<NCDriver> m_prioritisedInputs = new List<NCDriver>();

		protected List<ConstantProviderBase> m_constants = new List<ConstantProviderBase>();
        private MELMELIA.Common.ConstProviderPriority m_constantSourcePriority;
		private FloatValue m_floatValue;
        protected NCComponent m_defaultDevice = null;
        protected bool m_dftClassified = false;
        protected NCPin m_defaultDriver = null;
        protected NCLogicBlock m_defaultDriverLogicBlock = null;
        protected NCPin m_defaultInput = null;
        protected NCLogicBlock m_defaultInputLogicBlock = null;
		protected FloatSource m_floatSetBy;

        protected NetCategory m_category;
		protected NetAccessibility m_accessibility;
        protected NCCoupledNet m_coupledNet = null;
        protected bool m_dontTouch = false;

        /// <summary>
        /// A supernet notifies the device-bus observers of each of its member nets rather than its
        /// own set; any other net notifies its own observers.
        /// </summary>
        private void RaiseDefaultDriverChanged()
		{
			if ( this is NCSuperNet )
			{
				foreach ( NCNetBase member in ( this as NCSuperNet ).MemberNets )
				{
					member.NotifyDefaultDriverChangedObservers();
				}
			}
			else
			{
				NotifyDefaultDriverChangedObservers();
			}
		}


		private void RaiseDefaultInputChanged()
		{

			if ( this is NCSuperNet )
			{
				foreach ( NCNetBase member in ( this as NCSuperNet ).MemberNets )
				{
					member.NotifyDefaultInputChangedObservers();
				}
			}
			else
			{
				NotifyDefaultInputChangedObservers();
			}
		}

		private void NotifyDefaultDriverChangedObservers()
		{
			foreach ( IDeviceBusObserver observer in m_deviceBusObservers )
			{
				observer.CheckDefaultDriver();
			}
		}

		private void NotifyDefaultInputChangedObservers()
		{
			foreach ( IDeviceBusObserver observer in m_deviceBusObservers )
			{
				observer.CheckDefaultInput();
			}
		}

		#endregion

		/// <summary>
		/// Compares the Key strings with string.CompareTo, which is a culture-sensitive comparison.
		/// </summary>
		public int CompareTo( ILogicBlockNode obj )
		{
			return Key.CompareTo( obj.Key );
		}

		#region IErrorAndWarningObservable Members

		/// <summary>
		/// Attaches the observer to every registered check, pull connector and bias termination
		/// connector, then to this net's own list. Connectors added later are not covered. The
		/// return value comes from adding to this net's list.
		/// </summary>
		public bool Attach(IErrorAndWarningObserver observer)
		{
			foreach (IErrorAndWarningObservable check in m_checks)
			{
				check.Attach(observer);
			}
			foreach (NCPullConnector pullConn in PullConnectors)
			{
				pullConn.Attach(observer);
			}
			foreach (NCBiasTermConnector biasConn in BiasTermConnectors)
			{
				biasConn.Attach(observer);
			}

			return m_observers.Add(observer);
		}

		#endregion

		#region Id Property

		/// <summary>
		/// A net used as a logic block node refers to itself as the relevant net.
		/// </summary>
		public NCNetBase LogicBlockRelevantNet => this;

		/// <summary>
		/// The id is generated on first access through the lazy value set up in the constructor.
		/// </summary>
		public ushort? Id => m_id.Value;

        private readonly Lazy<ushort?> m_id;
		#endregion
	}
}
