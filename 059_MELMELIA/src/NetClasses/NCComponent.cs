/*
 * Models one board component, keyed by its reference, together with its pins, BSDL and BOM
 * details, type flags, default devices, test-cover groups and device connections. Setters such as
 * ComponentType and Bom, and changes to internal connections, re-run nested component checks; each
 * check does nothing while DoChecks is false, and switching DoChecks on runs all of them through a
 * CheckCollection. Checks publish warnings, errors and uncategorised-device entries to observers
 * registered through Attach. Naming and descriptors switch behaviour when the component sits on a
 * multicore-device board, which IsMcdCore detects by resolving the board's main component.
 * GetHashCode uses a per-instance counter value, while ordering compares references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses.TestCoverage;
using static MELMELIA.Errors.WarningId;

namespace MELMELIA.NetClasses
{
    public class NCComponent : IHasKey, IWarningSuppressor, IComparable<NCComponent>, IErrorAndWarningObservable
    {
        // Components to default to when this component is a CHIP
        private readonly List<NCComponent> m_defaultDevices = new List<NCComponent>();

        public MulticorePinMapping MultiCoreMapping { get; } = new MulticorePinMapping();
        // This references the current component type
        private NCCompType m_compType;
        /// <summary>
        /// Starts as the Null object rather than null, and the Bsdl setter rejects null, so members
        /// such as GetCellCount and TapPin can dereference it.
        /// </summary>
        private ComponentBsdlInfo m_bsdl = ComponentBsdlInfo.Null;
        /// <summary>
        /// Likewise starts as Empty and can never be set to null through Bom.
        /// </summary>
        private BomDetails m_bom = BomDetails.Empty;
        private bool m_internalPulls;
        /// <summary>
        /// False on construction, so checks triggered from setters before DoChecks is turned on
        /// return true without doing anything.
        /// </summary>
        private bool m_checksEnabled;

        private readonly UncategorisedDeviceCheck m_uncategorisedDeviceCheck;
        private readonly CheckCollection m_checks;
        private readonly InternalPullCheck m_internalPullCheck;
        private readonly IgnoreDeviceCheck m_ignoreDeviceCheck;
        private readonly AccessibilityCheck m_accessibilityCheck;

        private readonly List<NCConnector> m_internalConnectors = new List<NCConnector>();
        private readonly HashSet<NCConnectorBase> m_deviceConnections = new HashSet<NCConnectorBase>();

        /// <summary>
        /// Each construction takes the next value of the static counter, giving every instance a
        /// distinct hash code that does not depend on Reference.
        /// </summary>
        private readonly int m_id = m_idCounter++;
        /// <summary>
        /// Matches the leading run of non-digit characters. For example, "IC12" gives "IC" and
        /// "R5A" gives "R", while a reference starting with a digit gives an empty prefix.
        /// </summary>
        private static readonly Regex PrefixRegex = new Regex(@"^\D+");
        private static int m_idCounter = 0;

        public NCComponent(string reference)
        {
            Reference = reference;
            // Regex.Match throws ArgumentNullException for a null reference, so a component cannot
            // be built without one.
            ReferencePrefix = PrefixRegex.Match(reference).Value;
            m_coverGroups = new BusTestCoverGroupCollection(Reference);
            Pins = new PinCollection();
            TapPin = new TapPinIndexer(this);
            // The readonly check fields are assigned inside the array initializer, so the fields
            // and the collection share the same instances. TapCheck has no field and runs only
            // through m_checks.
            m_checks = new CheckCollection(new ICheck[]
            {
                m_uncategorisedDeviceCheck = new UncategorisedDeviceCheck(this),
                m_internalPullCheck = new InternalPullCheck(this),
                m_ignoreDeviceCheck = new IgnoreDeviceCheck(this),
                m_accessibilityCheck = new AccessibilityCheck(this),
                new TapCheck(this)
            });
        }

        /// <summary>
        /// Stays null until the owning board assigns it. Members such as ToDescriptor tolerate
        /// that, but MulticoreBoard throws and ClearBSDLInfo dereferences Board.
        /// </summary>
        public NCBoard Board { get; internal set; }
        public string Reference { get; }
        public string ReferencePrefix { get; }

        public string DisplayName
        {
            get
            {
                // The main component's own DisplayName is used, so its board prefix follows its
                // rules. For example, if it shows as "B1.IC1", a core referenced "core1" shows as
                // "B1.IC1.core1".
                if (IsMcdCore(out var mcd))
                {
                    // In this case we are checking a core on a MCD board: it doesn't make sense to refer to it
                    // with its original board name and component reference (since the user created a new board)
                    // We are going to return a board name that the user will recognize (<multicore-board-name>)
                    // and a relative reference based on the original reference of the component
                    // (IC1.core1 or IC1.core2, etc...)
                    return mcd.DisplayName + "." + Reference;
                }
                else if (ShouldDisplayBoardName)
                {
                    // Board is non-null here because ShouldDisplayBoardName returns false when
                    // there is no board.
                    return Board.Name + "." + Reference;
                }
                else
                {
                    return Reference;
                }
            }
        }
        public PinCollection Pins { get; }
        public NCPin this[string pinNum] => Pins[pinNum];

        /// <summary> Information from the bill of materials. </summary>
        /// <seealso cref="BomDetails"/>
        public BomDetails Bom
        {
            get
            {
                return m_bom;
            }

            set
            {
                // The uncategorised check is re-run after the new details are stored, because
                // categorisation may depend on them. It is a no-op unless DoChecks is on.
                m_bom = value ?? throw new ArgumentNullException();
                m_uncategorisedDeviceCheck.Check();
            }
        }

        public string Key => Reference;

        public NCCompType ComponentType
        {
            get
            {
                // The Connect flag is added on read while any device connection is registered,
                // without being stored. A value read here and written back therefore stores
                // Connect in m_compType.
                if (m_deviceConnections.Count > 0)
                {
                    return m_compType | NCCompType.Connect;
                }

                return m_compType;
            }

            set
            {
                // The order is: store the type, run the accessibility check (which itself re-runs
                // the uncategorised check), ask each distinct super-net to re-check its default
                // driver and constant state, and finally run the ignore-device check. Pins without
                // a net are skipped through the null-conditional operators.
                m_compType = value;
                m_accessibilityCheck.Check();
                foreach (var net in (from pin in Pins select pin.Net?.SuperNet).Distinct())
                {
                    net?.CheckDefaultDriverAndConstantNet();
                }

                m_ignoreDeviceCheck.Check();
            }
        }

        /// <summary> BSDL settings for this device </summary>
        /// <seealso cref="ComponentBsdlInfo"/>
        public ComponentBsdlInfo Bsdl
        {
            get
            {
                return m_bsdl;
            }

            set
            {
                m_bsdl = value ?? throw new ArgumentNullException();
            }
        }

        /// <summary> Indexer to get the pin defined as TCK, TMS, ...</summary>
        /// <seealso cref="NCPinType"/>.
        /// <example>
        ///     <code><c>component.TapPin[NCPinType.TCK]</c></code>
        /// </example>
        public TapPinIndexer TapPin { get; }


        public bool DoChecks
        {
            // Assigning true runs every check, even if DoChecks was already true. Assigning false
            // leaves existing results in place; ClearAllChecks removes them.
            get => m_checksEnabled;

            set
            {
                m_checksEnabled = value;
                if (m_checksEnabled)
                {
                    m_checks.CheckAll();
                }
            }
        }

        public bool SuppressWarnings { get; set; }

        /// <summary>
        /// List of default components to use for <see cref="ComponentType"/> == CHIP
        /// </summary>
        public IEnumerable<NCComponent> DefaultDevices => m_defaultDevices;



        /// <summary>
        /// Add a component to this component's list of default devices to use for CHIP components
        /// </summary>
        public void AddDefaultDevice(NCComponent device)
        {
            // Routed through AddDefaultDevices so a single device triggers the same net re-check.
            AddDefaultDevices(device.Singleton());
        }

        public void AddDefaultDevices(IEnumerable<NCComponent> devices)
        {
            // List.AddRange keeps duplicates. Afterwards every distinct super-net reached from
            // this component's pins runs all its checks, since net results can depend on the
            // default devices.
            m_defaultDevices.AddRange(devices);
            RunNetChecksOnAllPins();
        }

        /// <summary>
        /// Passing false lets a caller clear the list and defer the net re-check, for example
        /// before adding a replacement set.
        /// </summary>
        public void ClearDefaultDevices(bool runChecks = true)
        {
            m_defaultDevices.Clear();
            if (runChecks)
            {
                RunNetChecksOnAllPins();
            }
        }

        /// <summary>
        /// Distinct ensures a super-net shared by several pins is checked once. Unlike the
        /// ComponentType setter, this reads pin.Net.SuperNet without a null-conditional operator.
        /// </summary>
        private void RunNetChecksOnAllPins()
        {
            foreach (var net in (from pin in Pins select pin.Net.SuperNet).Distinct())
            {
                net.RunAllChecks();
            }
        }

        /// <summary>
        /// Only AccessibilityCheck assigns these two flags, so they stay false until that check has
        /// run with DoChecks on.
        /// </summary>
        public bool IsJtagAccessible { get; private set; }

        public bool IsExternallyAccessible { get; private set; }

        /// <summary> 
        /// Is this component a device in a JTAG chain? 
        /// </summary>
        /// <remarks>
        /// Includes JTAG core components, for multicore JTAG devices.
        /// If you only want the multicore component, use <see cref="IsMulticoreJtagComponent"/>
        /// </remarks>
        public bool IsJtagComponent => m_compType.IsJtagComponent();

        /// <summary>
        /// Is this component a multicore component in a multicore device in a JTAG chain
        /// </summary>
        /// <seealso cref="IsJtagComponent"/>
        public bool IsMulticoreJtagComponent => m_compType.IsMulticoreJtagComponent();

        /// <summary>
        /// This and the other Is* flags read m_compType directly, so the Connect flag that
        /// ComponentType adds on read does not affect them.
        /// </summary>
        public bool IsLogicComponent => (m_compType & NCCompType.Logic) != 0;

        public bool IsTestComponent => m_compType.IsTestComponent();

        /// <returns>
        /// <c>null</c> if this component is not a multicore JTAG device<br/>
        /// the board of the corresponding multicore board if this component is a multicore JTAG device
        /// </returns>
        public NCBoard MulticoreBoard
        {
            get
            {
                // The board and circuit are verified before the type, so even a non-multicore
                // component throws InvalidOperationException when detached.
                if (Board == null || Board.Circuit == null)
                {
                    throw new InvalidOperationException();
                }

                if (!m_compType.IsMulticoreJtagComponent())
                {
                    return null;
                }

                var thisDesc = ToDescriptor();
                var circuit = Board.Circuit;

                // Returns the first multicore-device board whose main component descriptor equals
                // this component's descriptor, or null if none matches.
                return circuit.Boards.FirstOrDefault(b => b.Type == BoardType.MulticoreDevice
                    && ((MulticoreBoardInformation)b.ExtraInformation).MainComponent.Equals(thisDesc));
            }
        }

        public virtual bool InNetlist => true;

        public NCInstruction PreferredInstruction { get; set; }

        /// <summary>
        /// All pins that are not in the netlist
        /// </summary>
        /// <seealso cref="BsdlOnlyPin"/>
        public IEnumerable<BsdlOnlyPin> BsdlOnlyPins
        {
            get
            {
                // Lazily evaluated over Pins on each enumeration, so it reflects later pin
                // additions and removals. Callers that remove pins must take a snapshot first.
                return from p in Pins
                       where p is BsdlOnlyPin
                       select (BsdlOnlyPin)p;
            }
        }

        /// <summary>
        /// Indicates that the device has internal pulls.
        /// Enables the device's extest instructions to test pullup/pulldown's.
        /// </summary>
        public bool InternalPulls
        {
            get
            {
                return m_internalPulls;
            }

            set
            {
                m_internalPulls = value;
                // DoCheck is called directly rather than Check, so internal pull lists are updated
                // whatever DoChecks is.
                m_internalPullCheck.DoCheck(null);
            }
        }

        /// <summary>
        /// Public field defaulting to EXTEST_PULSE.
        /// </summary>
        public NCInstruction Dot6TestInstruction = NCInstruction.EXTEST_PULSE;

        public uint UserSpecifiedTestTime;

        //Allows the test number of pulses to be changed
        public int UserSpecifiedNumPulses;
        public bool IgnoreDot6Stuck;

        public void ClearAllChecks()
        {
            // Clears the component-level checks first, then the checks of each distinct super-net
            // reached through the pins.
            m_checks.ClearAll();
            foreach (var net in (from pin in Pins select pin.Net.SuperNet).Distinct())
            {
                net.ClearAllChecks();
            }
        }

        public void ClearBSDLInfo()
        {
            Bsdl = ComponentBsdlInfo.Null;
            IgnoreDot6Stuck = false;

            foreach (var pin in Pins)
            {
                pin.Bsdl = PinBsdlInfo.Null;
                // The compliance provider is detached and dropped only when the pin reports a
                // compliance value other than Invalid.
                if (pin.ComplianceValue != DriveValue.Invalid)
                {
                    pin.ComplianceProvider.Detach();
                    pin.ComplianceProvider = null;
                }

                // GroupedPin is cleared before Type is reset, because the condition reads the old
                // type.
                if (pin.Type == NCPinType.Grouped)
                {
                    pin.GroupedPin = null;
                }

                pin.Type = NCPinType.NonJTAG;

                pin.ScanCellC = null;
                pin.ScanCellI = null;
                pin.ScanCellO = null;

                //Adding Analog logic from BSDL standard
                //The pin that is in internal pull list when this device is unloaded need to be removed.
                int r = pin.Net.InternalPullList.RemoveAll(kvp => kvp.Key == pin);
                // Removed entries come from this pin only. The net's float value is re-evaluated
                // only when at least one entry was actually removed.
                if (r > 0)
                {
                    pin.Net.EvaluateFloatValue();
                }

                pin.IsACPin = false;
                pin.ScanCellI_AC = null;
                pin.ScanCellACSel = null;

                // Called after this pin's type, scan cells and AC data have been reset, so the net
                // sees the final state of the pin.
                pin.Net.ClearPinTypeCache();
            }

            // ToList takes a snapshot because RemovePin changes Pins during the loop. Each
            // BSDL-only pin's dummy net is removed from the board by name before the pin itself is
            // removed.
            foreach (var bsdlOnlyPin in BsdlOnlyPins.ToList())
            {
                Board.RemoveNet(bsdlOnlyPin.Net.Name);
                RemovePin(bsdlOnlyPin);
            }
        }

        internal void NetAccessibilityChanged(PendingChecksCollection<NCNetBase> pending)
        {
            // Check also tests DoChecks, so this outer test only avoids building the call when
            // checks are off.
            if (m_checksEnabled)
            {
                m_accessibilityCheck.Check(pending);
            }
        }

        /// <summary>
        /// Add a pin to the list of pins that make up this net.
        /// </summary>
        /// <param name="pin"></param>
        public NCPin AddPin(NCPin pin)
        {
            // BSDL-only pins must receive their own not-connected net, so they are routed to
            // AddNotConnectedPin. Every other pin is stored as given.
            if (pin is BsdlOnlyPin)
            {
                return AddNotConnectedPin(pin);
            }
            else
            {
                return AddPinCore(pin);
            }
        }

        private NCPin AddPinCore(NCPin pin)
        {
            // The collection returns the pin it actually holds, which may be an existing pin with
            // the same number rather than the argument. Component is set on that returned pin.
            var p = Pins.Add(pin);

            // Set the pin's parent.
            p.Component = this;
            return p;
        }

        public void RemovePin(NCPin pin)
        {
            // Removal is by pin number, so any pin object with the same number removes the stored
            // one.
            Pins.Remove(pin.PinNum);
        }

        public NCPin AddNotConnectedPin(NCPin pin)
        {
            // The incoming pin must not have a net yet, because it is about to be given a fresh
            // dummy net.
            if (pin.Net != null)
            {
                // this shouldn't happen so throw if it does.
                throw new ArgumentException("Pin " + pin.PinNum + " is already assigned to a net.", nameof(pin));
            }

            var addedPin = AddPinCore(pin);

            // Didn't add the new pin object. So we already knew about this pin object.
            if (addedPin != pin)
            {
                // When an existing pin already sits on a NotConnected net, it is returned
                // unchanged. When it sits on any other net, an exception is thrown. An existing
                // pin with no net falls through and gets a dummy net like a new pin.
                if (addedPin.Net != null)
                {
                    if (addedPin.Net.Category == NetCategory.NotConnected)
                    {
                        // This pin is the dummy NC pin for this component which we need to preserve
                        return addedPin;
                    }

                    throw new ArgumentException("Pin " + pin.PinNum + " already exists in " + DisplayName, nameof(pin));
                }
            }


            // this is a hack to deal with the fact that SDF files could assign things
            // to a generic not connected net - but we need distinct 'not connected' nets
            // for each pin.

            // so move the pin over to the new net...
            addedPin.CreateDummyNet();
            // The category is set after the dummy net is created, so it applies to the new per-pin
            // net.
            addedPin.Net.Category = NetCategory.NotConnected;
            return addedPin;
        }

        internal void SetPinName(NCPin pin, string name)
        {
            Pins.SetPinName(pin, name);
        }

        internal void ClearPinName(NCPin pin)
        {
            Pins.ClearPinName(pin);
        }

        /// <summary>
        /// Each internal connection is a candidate warning when the component is flagged Ignore, so
        /// the ignore-device check is re-run after every change.
        /// </summary>
        internal void AddInternalCnxn(NCConnector nCConnector)
        {
            m_internalConnectors.Add(nCConnector);
            m_ignoreDeviceCheck.Check();
        }

        internal void RemoveInternalCnxn(NCConnector nCConnector)
        {
            // List.Remove does nothing for a connector that is not present, but the check still
            // re-runs.
            m_internalConnectors.Remove(nCConnector);
            m_ignoreDeviceCheck.Check();
        }

        public int GetCellCount()
        {
            // Reads the cell list of the current BSDL info, which may be ComponentBsdlInfo.Null
            // after ClearBSDLInfo.
            return Bsdl.Cells.Count;
        }

        private readonly BusTestCoverGroupCollection m_coverGroups;
        public ReadOnlyStringKeyCollection<IBusTestCoverGroup> TestCoverGroups => m_coverGroups.Groups;

        public void AddTestCoverGroup(IBusTestCoverGroup tcg)
        {
            m_coverGroups.Add(tcg);
        }

        public void RemoveTestCoverGroup(IBusTestCoverGroup tcg)
        {
            m_coverGroups.Remove(tcg);
        }

        public void RemoveTestCoverGroup(string key)
        {
            m_coverGroups.Remove(key);
        }

        public void ClearPinTestCoverage(Func<NCPin, bool> condition)
        {
            foreach (var pin in Pins)
            {
                if (condition(pin))
                {
                    pin.ClearTestCoverage();
                }
            }
        }

        public void AddPinTestCoverageFromGroups(Func<NCPin, bool> condition)
        {
            m_coverGroups.ApplyAllProvidersToPins(condition);
        }

        /// <summary>
        /// Clearing runs before re-applying so coverage from removed or disabled groups does not
        /// survive. Both steps cover every pin.
        /// </summary>
        public void UpdatePinTestCoverage()
        {
            ClearPinTestCoverage(_ => true);
            AddPinTestCoverageFromGroups(_ => true);
        }

        public void AddCopyOfFileTestCoverageWithNewSource(ITestCoverageSource source, Func<NCPin, bool> condition)
        {
            m_coverGroups.AddCopyOfFileTestCoverageWithNewTestSource(source, true, condition);
        }

        public void SetStateOfGroupWithSource(string sourceId, bool enabled)
        {
            // Every group whose source id matches is switched, not just the first.
            foreach (IBusTestCoverGroup group in m_coverGroups)
            {
                if (group.Source.SourceID == sourceId)
                {
                    group.SetGroupEnabledState(enabled);
                }
            }
        }

        public override string ToString()
        {
            return "{NCComponent: " + DisplayName + "}";
        }

        public override int GetHashCode()
        {
            // Equals is not overridden, so equality stays by reference, and the per-instance id is
            // consistent with it.
            return m_id;
        }

        /// <summary>
        /// Create a <see cref="DeviceDescriptor"/> object based on this component.
        /// If this component is a multicore JTAG device, a <see cref="JtagDeviceDescriptor"/> will be created.
        /// </summary>
        public DeviceDescriptor ToDescriptor()
        {
            var refBoard = Board?.Name;

            DeviceDescriptor desc;
            // There are three cases. A core on a multicore board uses the main component's board
            // display name and reference plus its own reference. Any other JTAG component uses its
            // board name and reference. All other components get a plain descriptor. refBoard is
            // null when the component has no board.
            if (IsMcdCore(out var mcdComponent))
            {
                desc = new JtagDeviceDescriptor(mcdComponent.Board.DisplayName, mcdComponent.Reference, Reference);
            }
            else if (IsJtagComponent)
            {
                desc = new JtagDeviceDescriptor(refBoard, Reference);
            }
            else
            {
                desc = new DeviceDescriptor(refBoard, Reference);
            }

            desc.DisplayBoardName = ShouldDisplayBoardName;
            desc.IsExternal = Board?.IsExternalHardware ?? false;
            // Pins includes BSDL-only pins, so the count covers pins absent from the netlist.
            desc.PinCount = Pins.Count;

            return desc;
        }

        public NCComponent GetOwningMcd()
        {
            // Returns null when this component is not a core on a multicore board, or when the
            // main component cannot be resolved.
            IsMcdCore(out var mcd);
            return mcd;
        }

        public void RegisterDeviceConnection(NCConnectorBase connection)
        {
            // The set ignores a connection that is already registered, so it still counts once.
            m_deviceConnections.Add(connection);
        }

        public void RemoveDeviceConnection(NCConnectorBase connection)
        {
            m_deviceConnections.Remove(connection);
            if (m_deviceConnections.Count == 0)
            {
                // Once the last connection is gone, Connect is removed from the stored type
                // through the ComponentType setter, which also re-runs the dependent checks.
                ComponentType &= ~NCCompType.Connect;
            }
        }

        private bool ShouldDisplayBoardName
        {
            get
            {
                if (IsMcdCore(out var mcd))
                {
                    // For a core, the main component's rule applies, recursively through its own
                    // board.
                    return mcd.ShouldDisplayBoardName;
                }

                return Board?.ShouldDisplayBoardName ?? false;
            }
        }

        private bool IsMcdCore(out NCComponent mainComponent)
        {
            mainComponent = null;
            // Only multicore-device boards are examined. ResolveMainComponent may yield null, in
            // which case the result is false even on such a board.
            if (Board?.Type == BoardType.MulticoreDevice)
            {
                var extra = (MulticoreBoardInformation)Board.ExtraInformation;
                mainComponent = extra.ResolveMainComponent(Board.Circuit);
            }

            return mainComponent != null;
        }

        public int CompareTo(NCComponent other)
        {
            // Comparer<string>.Default uses culture-sensitive comparison character by character,
            // so "IC10" sorts before "IC2". A null other or Reference sorts before any string.
            return Comparer<string>.Default.Compare(this.Reference, other?.Reference);
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            return m_checks.Attach(observer);
        }

        class AccessibilityCheck : NCComponentCheck
        {
            public AccessibilityCheck(NCComponent parent) : base(parent) { }

            /// <summary>
            /// Builds one AccessibilityContext from the pending set, shared by every pin test. A
            /// pin makes the component JTAG-accessible when its net is not power or ground and the
            /// net or a coupled net is accessible. External accessibility needs only one pin whose
            /// super-net is externally accessible.
            /// </summary>
            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> pending)
            {
                var context = new AccessibilityContext(pending);

                m_comp.IsJtagAccessible = m_comp.Pins.Any(PinIsAccessible(context));
                m_comp.IsExternallyAccessible = m_comp.Pins.Any(p => p.Net.SuperNet.IsExternallyAccessible);

                // A local function may be declared after its use. It returns a predicate that
                // captures the shared context.
                Func<NCPin, bool> PinIsAccessible(AccessibilityContext context) =>
                    p => !p.Net.IsPowerGround && (p.Net.IsNetAccessible(context) || p.Net.IsCoupledNetAccessible(context));

                // Categorisation can depend on the accessibility just computed, so the
                // uncategorised check runs after both flags are assigned.
                m_comp.m_uncategorisedDeviceCheck.Check();
                return true;
            }

            protected internal override void DoClearCheck() { }
        }

        class IgnoreDeviceCheck : NCComponentCheck
        {
            internal IgnoreDeviceCheck(NCComponent comp) : base(comp) { }

            protected internal override void DoClearCheck()
            {
                RemoveWarnings();
            }

            /// <summary>
            /// Warnings are always cleared first, then rebuilt with one SuggestPdd warning per
            /// internal connector only while the Ignore flag is set. ComponentType is read here, so
            /// the Connect flag is included.
            /// </summary>
            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> pending)
            {
                RemoveWarnings();
                if (m_comp.ComponentType.IsFlagged(NCCompType.Ignore))
                {
                    foreach (var conn in m_comp.m_internalConnectors)
                    {
                        var warning = new Warning(SuggestPdd, m_comp.ToLink());
                        warning.AddDetail(new ErrorDetail("CONNECT PINS statement joins " + conn.From.DisplayName + " and " + conn.To.DisplayName + "."));
                        AddWarning(warning);
                    }
                }

                return true;
            }

            private void RemoveWarnings()
            {
                m_errorsAndWarnings.ClearWarnings();
            }

            private void AddWarning(Warning warning)
            {
                m_errorsAndWarnings.Add(warning);
            }
        }

        class TapCheck : NCComponentCheck
        {
            public TapCheck(NCComponent parent) : base(parent) { }

            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> pending)
            {
                // Multicore components return before clearing, so errors already recorded for them
                // are left as they are.
                if (m_comp.BsdlOnlyPins == null || m_comp.IsMulticoreJtagComponent)
                {
                    return true;
                }

                RemoveErrors();
                foreach (var pin in m_comp.BsdlOnlyPins)
                {
                    // One error is raised for each BSDL-only pin typed TDI or TDO, and it is shown
                    // on the Boards and JTAGChain screens. Other BSDL-only pin types raise
                    // nothing.
                    var isTDI = pin.Type == NCPinType.TDI;
                    var isTDO = pin.Type == NCPinType.TDO;

                    if (isTDI || isTDO)
                    {

                        Error e;
                        e = new Error($"{(isTDI ? "TDI" : "TDO")} pin {pin.PinNum} was found in the BSDL file but is not present on {m_comp.ToLink()} in the netlist.")
                        {
                            Screens = new[] { ScreenId.Boards, ScreenId.JTAGChain }
                        };

                        AddError(e);
                    }
                }
                return true;
            }
            protected internal override void DoClearCheck()
            {
                RemoveErrors();
            }

            private void AddError(Error error)
            {
                m_errorsAndWarnings.Add(error);
            }
            private void RemoveErrors()
            {
                m_errorsAndWarnings.ClearErrors();
            }
        }

        class UncategorisedDeviceCheck : NCComponentCheck
        {
            private UncategorisedDevice m_unknown;

            internal UncategorisedDeviceCheck(NCComponent comp) : base(comp) { }

            protected internal override void DoClearCheck()
            {
                if (m_unknown != null)
                {
                    m_observers.RemoveUncategorisedDevice(m_unknown);
                    m_unknown = null;
                }
            }

            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> pending)
            {
                var isUncategorised = m_comp.IsCategorisationRequired();

                if (isUncategorised)
                {
                    var newE = new UncategorisedDevice(m_comp);

                    // When the new entry equals the current one, observers are left untouched.
                    // When it differs, the old entry is removed before the new one is added.
                    if (m_unknown != null)
                    {
                        if (m_unknown.Equals(newE))
                        {
                            return true;
                        }
                        else
                        {
                            m_observers.RemoveUncategorisedDevice(m_unknown);
                        }
                    }

                    m_unknown = newE;
                    m_observers.AddUncategorisedDevice(m_unknown);
                }
                else
                {
                    // When categorisation is no longer required, the published entry is withdrawn
                    // so observers stop listing the device.
                    if (m_unknown != null)
                    {
                        m_observers.RemoveUncategorisedDevice(m_unknown);
                        m_unknown = null;
                    }
                }
                return true;
            }

            /// <summary>
            /// An observer that attaches late is sent the current entry. This happens only when the
            /// base Attach returned true.
            /// </summary>
            public override bool Attach(IErrorAndWarningObserver observer)
            {
                if (!base.Attach(observer))
                {
                    return false;
                }

                if (m_unknown != null)
                {
                    observer.AddUncategorisedDevice(m_unknown);
                }

                return true;
            }
        }

        class InternalPullCheck : NCComponentCheck
        {
            internal InternalPullCheck(NCComponent comp) : base(comp) { }

            protected internal override void DoClearCheck() { }

            protected internal override bool DoCheck(PendingChecksCollection<NCNetBase> pending)
            {
                // Without internal pulls in the BSDL info nothing is added or removed, even if
                // InternalPulls is true.
                if (!m_comp.Bsdl.HasInternalPulls)
                {
                    return true;
                }

                // Selects pins with an output scan cell whose disable result is Pull0 or Pull1.
                // Pull0 maps to Pulldown and Pull1 to Pullup.
                var parsedPins = from p in m_comp.Pins
                                 where p.ScanCellO != null && IsInternalPullValue(p.ScanCellO.DisableResult)
                                 select new KeyValuePair<NCPin, FloatValue>(p, GetFloatValue(p.ScanCellO.DisableResult));

                foreach (var kvp in parsedPins)
                {
                    var pin = kvp.Key;
                    if (m_comp.InternalPulls)
                    {
                        // Contains compares the whole pin and float value pair, so re-running the
                        // check does not add the same entry twice.
                        if (!pin.Net.InternalPullList.Contains(kvp))
                        {
                            pin.Net.InternalPullList.Add(kvp);
                        }

                        // The net is re-evaluated for every matching pin, whether or not an entry
                        // was added.
                        pin.Net.EvaluateFloatValue();
                    }
                    else
                    {
                        // With InternalPulls off, any entry this pin placed on its net is
                        // withdrawn.
                        RemoveInternalFloatValuePin(pin);
                    }
                }
                return true;
            }

            private static bool IsInternalPullValue(NCCellDisableResult disableResult)
            {
                switch (disableResult)
                {
                    case NCCellDisableResult.Pull0:
                    case NCCellDisableResult.Pull1:
                        return true;
                    default:
                        return false;
                }
            }

            private static FloatValue GetFloatValue(NCCellDisableResult disableResult)
            {
                switch (disableResult)
                {
                    case NCCellDisableResult.Pull0:
                        return FloatValue.Pulldown;
                    case NCCellDisableResult.Pull1:
                        return FloatValue.Pullup;
                    default:
                        // The query filters values through IsInternalPullValue first, so DoCheck
                        // only passes Pull0 or Pull1 here.
                        throw new ArgumentException("Invalid disable result", nameof(disableResult));
                }
            }

            private static void RemoveInternalFloatValuePin(NCPin pin)
            {
                if (pin.Net.InternalPullList.Count == 0)
                {
                    return;
                }
                var kvp = pin.Net.InternalPullList.Find(p => p.Key == pin);

                // List.Find returns a default pair when nothing matches, and its null Key signals
                // that this pin had no entry.
                if (kvp.Key == null)
                {
                    return;
                }

                pin.Net.InternalPullList.Remove(kvp);
                pin.Net.EvaluateFloatValue();
            }
        }

        private abstract class NCComponentCheck : ICheckWithState<PendingChecksCollection<NCNetBase>>, IErrorAndWarningObservable
        {
            protected NCComponent m_comp;
            protected internal abstract bool DoCheck(PendingChecksCollection<NCNetBase> pending);
            protected internal abstract void DoClearCheck();


            protected readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();
            protected readonly ObservableErrorsAndWarnings m_errorsAndWarnings = new ObservableErrorsAndWarnings();

            internal NCComponentCheck(NCComponent comp)
            {
                m_comp = comp;
            }

            public bool Check()
            {
                return Check(null);
            }

            public bool Check(PendingChecksCollection<NCNetBase> pending)
            {
                // All check runs go through this gate, so with DoChecks false they report success
                // without touching state. InternalPulls is the exception, because it calls DoCheck
                // directly.
                if (m_comp.DoChecks)
                {
                    return DoCheck(pending);
                }
                return true;
            }

            public void ClearCheck()
            {
                DoClearCheck();
            }

            public virtual bool Attach(IErrorAndWarningObserver observer)
            {
                // The observer is attached to the error and warning list unconditionally. The
                // return value comes only from adding it to the observer list.
                m_errorsAndWarnings.Attach(observer);
                return m_observers.Add(observer);
            }
        }

        /// <summary>
        /// This class allows access to certain pins of an instance of <see cref="NCComponent"/>
        /// </summary>
        /// <example>
        ///     To access the pin marked as TCK:
        ///     <code><c>component.TapPin[NCPinType.TCK]</c></code>
        /// </example>
        public class TapPinIndexer
        {
            private readonly NCComponent m_cpt;

            public TapPinIndexer(NCComponent cpt)
            {
                m_cpt = cpt;
            }

            /// <summary>
            /// Accesses a pin of a specific type
            /// </summary>
            /// <param name="pin"></param>
            /// <returns>A pin or <c>null</c> if not found in the netlist or if unknown</returns>
            public NCPin this[NCPinType pin]
            {
                get
                {
                    string tapPinName;


                    // Only the five TAP types map to BSDL port names. Any other type yields null
                    // without a pin lookup. A named port that has no matching pin returns whatever
                    // the PinCollection indexer gives.
                    switch (pin)
                    {
                        case NCPinType.TCK: tapPinName = m_cpt.Bsdl.PortTck; break;
                        case NCPinType.TDI: tapPinName = m_cpt.Bsdl.PortTdi; break;
                        case NCPinType.TDO: tapPinName = m_cpt.Bsdl.PortTdo; break;
                        case NCPinType.TMS: tapPinName = m_cpt.Bsdl.PortTms; break;
                        case NCPinType.TRST: tapPinName = m_cpt.Bsdl.PortTrst; break;
                        default: tapPinName = null; break;
                    }

                    return tapPinName == null ? null : m_cpt.Pins[tapPinName];
                }
            }
        }
    }
}
