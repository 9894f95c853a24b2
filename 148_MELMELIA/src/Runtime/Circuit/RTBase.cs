/*
 * Models a net at runtime. RTNetBase is built from a netlist net and resolves the net's constant
 * value from the net or its constant providers. It also gathers runtime pins, and holds
 * prioritised lists of drivers and inputs. One driver and one input are kept current at a time.
 * Selection, picking and locking all act on that shared current state. Locking swaps a list for a
 * single-entry list, and releasing restores the saved list. RTNetDriver wraps either a pin or a
 * logic block. RTNetLink takes a read-only snapshot of a net's names, pins and non-system-board
 * simple nets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.Common;
using MELMELIA.Runtime.Extensions;
using MELMELIA.ConnectionTest;

namespace MELMELIA.Runtime.Circuit
{
	/// <summary>
	/// SkipConstructor means deserialization runs neither constructor nor field initializers, so
	/// state comes only from serialized members. AsReferenceDefault keeps object identity across
	/// serialization, which matters because this code compares pins, nets and drivers with
	/// ReferenceEquals.
	/// </summary>
	[ProtoBuf.ProtoContract( SkipConstructor = true, AsReferenceDefault = true)]
	[ProtoBuf.ProtoInclude(100, typeof(RTNet))]
	[ProtoBuf.ProtoInclude(101, typeof(RTCoupledNet))] 
	//Allow RTNet and RTCoupledNet to be instantiated polymorphically
	public abstract class RTNetBase : IEquatable<RTNetBase>
	{		
		/// <summary>
		/// Holds every runtime pin on the net. PopulatePins also adds each pin to the output and
		/// input subsets below according to its capabilities, but AddPin only adds here.
		/// </summary>
		[ProtoBuf.ProtoMember(1, AsReference = true)]
		protected readonly List<IActivePin> m_pins = new List<IActivePin>();
		[ProtoBuf.ProtoMember(2, AsReference = true)]
		private readonly List<IActivePin> m_outputPins = new List<IActivePin>();
		[ProtoBuf.ProtoMember(3, AsReference = true)]
		private readonly List<IActivePin> m_inputPins = new List<IActivePin>();
		[ProtoBuf.ProtoMember(4, AsReference = true)]
		private RTCoupledNet m_coupledNet = null;
		[ProtoBuf.ProtoMember(5, AsReference = true)]
		private List<RTNet> m_diffTerminatedNets = null;
		/// <summary>
		/// Non-null exactly while a driver lock is in force; not serialized, so a lock is not
		/// carried through serialization.
		/// </summary>
		protected List<RTNetDriver> SavedNetDrivers; // Saved value for when Drivers are locked
		[ProtoBuf.ProtoMember(6, AsReference = true)]
		private List<RTNetDriver> m_netDrivers = new List<RTNetDriver>();
		private List<RTNetDriver> m_savedNetInputs;	// Saved value for when Inputs are locked
		[ProtoBuf.ProtoMember(7, AsReference = true)]
		private List<RTNetDriver> m_netInputs = new List<RTNetDriver>();
		[ProtoBuf.ProtoMember(8)]
		public RTNetDriver CurrentDriver = null;
		[ProtoBuf.ProtoMember(9)]
		public RTNetDriver CurrentInput = null;
		[ProtoBuf.ProtoMember(10)]
		public readonly bool IsSuperNet;
		[ProtoBuf.ProtoMember(11)]
		public readonly string DisplayName;
		[ProtoBuf.ProtoMember(12)]
		public DriveValue ConstantValue;
		[ProtoBuf.ProtoMember(13)]
		public ConstProviderPriority ConstantValueSourcePriority;
		[ProtoBuf.ProtoMember(14)]
		public readonly DriveValue InitialConstantValue;
		[ProtoBuf.ProtoMember(15)]
		public readonly ConstProviderPriority InitialConstantValueSourcePriority;
		[ProtoBuf.ProtoMember(16)]
		public readonly NetClasses.FloatValue Float;
		[ProtoBuf.ProtoMember(17)]
		public readonly NetClasses.FloatSource FloatSetBy;
		[ProtoBuf.ProtoMember(18)]
		public readonly string FloatProvidersAsList;
		[ProtoBuf.ProtoMember(19)]
		public readonly NetClasses.NetCategory Category;
		[ProtoBuf.ProtoMember(20)]
		public readonly NetClasses.NetAccessibility Accessibility;
		[ProtoBuf.ProtoMember(21)]
		public readonly bool DontTouch;
		[ProtoBuf.ProtoMember(22)]
		public readonly bool IsExternallyAccessible;
		/// <summary>
		/// The Net this Net is terminated to when its BiasTermMode is Follower.
		/// </summary>
		[ProtoBuf.ProtoMember(26)]
		public RTNet RefTerminatedTo { get; internal set; }
		[ProtoBuf.ProtoMember(23)]
		public readonly bool IsRefTerm;
		[ProtoBuf.ProtoMember(24)]
		public readonly bool IsWriteable;
		[ProtoBuf.ProtoMember(25)]
		public readonly bool IsReadable;

		[ProtoBuf.ProtoMember(27)]
		public string BoardName { get; internal set; }

		[ProtoBuf.ProtoMember(28)]
		public string Key { get; private set; }

		/// <summary>
		/// Stores the number of output capable pins on this net, taking into account grouped pins.
		/// 
		/// </summary>
		[ProtoBuf.ProtoMember(29)]
		public int GroupedOutputPinCount { get; protected set; }

		protected RTNetBase()
		{
			ConnTest = new ConnTestArray<CTNetInfo>();
		}

		protected RTNetBase(NetClasses.NCNetBase ncNet) : this() {
			IsSuperNet = ncNet is NetClasses.NCSuperNet;
			DisplayName = ncNet.DisplayName;
			Key = ncNet.Key;
			Float = ncNet.FloatValue;
			FloatSetBy = ncNet.FloatSetBy;
			if (FloatSetBy == NetClasses.FloatSource.FromPull)
				FloatProvidersAsList = StringExtensions.Join(", ", ncNet.PullConnectors.Select(p => p.Pins.First().Component.DisplayName).ToArray());
			Category = ncNet.Category;
			Accessibility = ncNet.Accessibility;
			IsExternallyAccessible = ncNet.IsExternallyAccessible;
			DontTouch = ncNet.DontTouch;
			// A reference termination needs both the bias-termination category and at least one
			// bias termination connector.
			IsRefTerm = ncNet.Category == NetClasses.NetCategory.BiasTerminationVoltage && ncNet.BiasTermConnectorCount > 0;
			IsWriteable = ncNet.DefaultDriverPin != null;
			IsReadable = ncNet.IsReadableDirectlyFromJTAG;
			
			if (!IsSuperNet) 
			{
				if (ncNet is NetClasses.NCNet ncSimpleNet) 
					BoardName = ncSimpleNet.Board.DisplayName;
			}
			// A priority below NetDontCare on the net itself is taken as is. Otherwise the enabled
			// providers are scanned, keeping the strictly highest priority other than NetDontCare.
			// Ties keep the earlier provider. If none qualifies, the value stays dv_tristate and
			// the priority keeps its default.
			if (ncNet.ConstantValueSourcePriority < ConstProviderPriority.NetDontCare) {
				ConstantValue = ncNet.ConstantValue;
				ConstantValueSourcePriority = ncNet.ConstantValueSourcePriority;
			}
			else { // find the highest priority(not including NET_DONTCARE)
				ConstantValue = DriveValue.dv_tristate;
				foreach (ConstantProviderBase cp in ncNet.ConstantProviders) {
					if (!cp.ConstantProviderIsDisabled && cp.Priority > ConstantValueSourcePriority && cp.Priority != ConstProviderPriority.NetDontCare) {
						ConstantValue = cp.ConstantValue;
						ConstantValueSourcePriority = cp.Priority;
					}
				}
			}
			// Taken after resolution so the reset target includes the provider scan.
			InitialConstantValue = ConstantValue;
			InitialConstantValueSourcePriority = ConstantValueSourcePriority;
			
		}
		
		private bool NetDriversLocked { get { return SavedNetDrivers != null; } }
		private bool NetInputsLocked { get { return m_savedNetInputs != null; } }

		/// <summary>
		/// Returns the live list, not a copy. While locked, this is the one-entry lock list.
		/// </summary>
		public List<RTNetDriver> NetDrivers
		{
			get
			{
				return m_netDrivers;
			}
		}
		public List<RTNetDriver> NetInputs
		{
			get
			{
				return m_netInputs;
			}
		}

		/// <summary>
		/// A new read-only view over the live list on each call, so later AddPin calls show through
		/// it.
		/// </summary>
		public ReadOnlyCollection<IActivePin> Pins
		{
			get
			{
				return m_pins.AsReadOnly();
			}
		}

		public RTCoupledNet CoupledNet
		{
			get { return m_coupledNet; }
			internal set { m_coupledNet = value; }
		}

		public ReadOnlyCollection<IActivePin> CoupledPins
		{
			get
			{
				// Uncoupled nets fall back to their own pins.
				return m_coupledNet == null ? Pins : m_coupledNet.Pins;
			}
		}

		public ReadOnlyCollection<IActivePin> OutputPins
		{
			get
			{
				return m_outputPins.AsReadOnly();
			}
		}

		public ReadOnlyCollection<IActivePin> InputPins
		{
			get
			{
				return m_inputPins.AsReadOnly();
			}
		}

		public bool IsConstantNet
		{
			get
			{
				return ConstantValue != DriveValue.dv_tristate;
			}
		}

		public bool HasExcludedDevice
		{
			get
			{
				// Only an exclusion-priority disabled value counts; a disabled value from another
				// source does not.
				return (ConstantValue == DriveValue.dv_disabled && ConstantValueSourcePriority == ConstProviderPriority.Exclusion);
			}
		}

		public bool IsPowerGround
		{
			get
			{
				return (Category == NetClasses.NetCategory.PowerNet || Category == NetClasses.NetCategory.GroundNet);
			}
		}

		public bool IsCategorised
		{
			get
			{
				return (Category != NetClasses.NetCategory.Uncategorised && Category != NetClasses.NetCategory.Unknown);
			}
		}

		public IEnumerable<RTNet> DiffTerminatedNets 
		{
			get
			{
				return m_diffTerminatedNets ?? Enumerable.Empty<RTNet>();
			}
		}
				
		internal abstract IEnumerable<RTNet> GetBiasTerminationNets();


		/// <summary>
		/// Tests identity, not equality, so a different pin object that compares equal is not
		/// matched.
		/// </summary>
		public bool IsPinConnected(IActivePin pin)
		{
			return m_pins.Any(p => object.ReferenceEquals(p,pin));
		}

		public void ResetTrstConstants()
		{
			ConstantValue = InitialConstantValue;
			ConstantValueSourcePriority = InitialConstantValueSourcePriority;	
		}
		/// <summary>
		/// Returns true if this net is diff terminated to other; 
		/// </summary>
		public bool IsDiffTerminatedTo(RTNetBase other)
		{
			if(other == null) 
				throw new ArgumentNullException("other");

			// Matches a terminated net itself or a net whose coupled net is other, so a coupled
			// net can be passed in.
			return DiffTerminatedNets.Any(n => object.ReferenceEquals(n, other) || object.ReferenceEquals(n.CoupledNet, other));
		}

		public bool IsBiasTerminatedTo(RTNetBase other)
		{
			// Both sides are normalised to their coupled net so that two members of one coupled
			// net compare as the same net.
			var thisNet = CoupledNet == null ? this : CoupledNet;
			var otherNet = other.CoupledNet == null ? other : other.CoupledNet;

			if(object.ReferenceEquals(thisNet,  otherNet)) //Could be true for coupled nets
				return false;

			// Intersect compares with RTNetBase.Equals, which matches nets by Key.
			return thisNet.GetBiasTerminationNets().Intersect(otherNet.GetBiasTerminationNets()).Any();
		}

		/// <summary>
		/// Counts drivable outputs only on uncategorised nets; categorised nets always return 0. An
		/// RTPin counts if its own output cell exists, or failing that its grouped pin's does,
		/// provided the matching control cell is absent or controls at most one pin. For example,
		/// two pins sharing a control cell with ControlledPins.Count 2 add nothing. Other pin kinds
		/// count if output-capable.
		/// </summary>
		public int GetDriverCount()
		{
			int driverCount = 0;
			if (!IsCategorised)
			{
				foreach (var activePin in Pins)
				{
					if (activePin is RTPin rtPin)
					{
						if (rtPin.ScanCellO != null)
						{
							if (rtPin.ScanCellC == null || (rtPin.ScanCellC != null && rtPin.ScanCellC.ControlledPins.Count <= 1))
							{
								driverCount += 1;
							}
						}
						//it is still possible that an actual RTPin could use the grouped pin's scan cell if it is already assigned to another net.
						else if (rtPin.GroupedPin != null && rtPin.GroupedPin.ScanCellO != null &&
						         (rtPin.GroupedPin.ScanCellC == null || (rtPin.GroupedPin.ScanCellC != null && rtPin.GroupedPin.ScanCellC.ControlledPins.Count <= 1)))
						{
							driverCount += 1;
						}
					}
					else if (activePin.IsOutputCapable)
					{
						driverCount += 1;
					}
				}
			}
			return driverCount;
		}

		

		internal void AddPin(IActivePin pin)
		{
			m_pins.Add(pin);
		}

		/// <summary>
		/// An empty list is ignored. The first non-empty list is copied, so the caller's list is
		/// never aliased.
		/// </summary>
		internal void AddDiffTerminatedNets(List<RTNet> nets)
		{
			if(nets.Count > 0) {
				if(m_diffTerminatedNets == null)
					m_diffTerminatedNets = new List<RTNet>(nets);
				else
					m_diffTerminatedNets.AddRange(nets);
			}
		}

		/// <summary>
		/// Pins with no runtime counterpart are skipped. A pin that is both input- and
		/// output-capable goes into both subsets.
		/// </summary>
		protected void PopulatePins(RTCircuit circuit, IEnumerable<NetClasses.NCPin> pins)
		{
			foreach (var ncPin in pins) {
				var rtPin = circuit.GetRuntimePin(ncPin);
				if (rtPin != null) {
					m_pins.Add(rtPin);
					if (rtPin.IsOutputCapable)
						m_outputPins.Add(rtPin);
					if (rtPin.IsInputCapable)
						m_inputPins.Add(rtPin);
				}
			}
		}

		protected internal void SetupDrivers(RTCircuit circuit, NetClasses.NCNetBase net)
		{
			// Drivers are deduplicated by pin or block identity, keeping the first occurrence's
			// priority position; inputs in SetupInputs are not deduplicated.
			foreach (NetClasses.NCDriver driver in net.PrioritisedDrivers) {
				if (driver.IsPin) {
					var rtp = circuit.GetRuntimePin(driver.Pin);
					if (!this.NetDrivers.Any(x => object.ReferenceEquals(rtp, x.Pin)))
						this.NetDrivers.Add(new RTNetDriver(rtp));
				}
				else if (driver.IsBlock) {
					var blk = circuit.NCLogicBlockToRTLogicBlock(driver.LogicBlock);
					if (!this.NetDrivers.Any(x => object.ReferenceEquals(blk, x.Block)))
						this.NetDrivers.Add(new RTNetDriver(blk));
				}
			}
			
			// With no current driver yet and nothing avoided, this picks the first accessible pin
			// or any block driver.
			if (NetDrivers.Any()) CurrentDriver = this.PickNextDriver(Enumerable.Empty<RTComponent>());
		}

		protected internal void SetupInputs(RTCircuit circuit, NetClasses.NCNetBase net)
		{
			foreach (NetClasses.NCDriver input in net.PrioritisedInputs) {
				if (input.IsPin) {
					m_netInputs.Add(new RTNetDriver(circuit.GetRuntimePin(input.Pin)));
				}
				else if (input.IsBlock) {
					m_netInputs.Add(new RTNetDriver(circuit.NCLogicBlockToRTLogicBlock(input.LogicBlock)));
				}
			}
			if (NetInputs.Any()) CurrentInput = this.PickNextInput(Enumerable.Empty<RTComponent>());
		}

		/// <summary>
		/// Returns a driver other than the current one. CurrentDriver changes only if one is found,
		/// or if the current pin has become inaccessible, in which case it becomes null. Example:
		/// drivers [A,B], current A accessible, B's component avoided returns null and A stays
		/// current.
		/// </summary>
		public RTNetDriver PickNextDriver(IEnumerable<RTComponent> avoidComponents)
		{
			RTNetDriver nextRTNetDriver = this.NextDriverInputCore(m_netDrivers, avoidComponents, this.CurrentDriver);
			
			if (nextRTNetDriver != null || ((CurrentDriver != null) && CurrentDriver.IsPin && !CurrentDriver.Pin.CanAccess()))
			{
				CurrentDriver = nextRTNetDriver;
			}
			return nextRTNetDriver;
		}

		/// <summary>
		/// List order is the priority order. Pin candidates must be accessible and not on an
		/// avoided component. Block candidates are returned regardless of avoidComponents.
		/// </summary>
		private RTNetDriver NextDriverInputCore(IEnumerable<RTNetDriver> driversOrInputs, IEnumerable<RTComponent> avoidComponents, RTNetDriver currentValue)
		{
			foreach (var driverOrInput in driversOrInputs)
			{
				if (!object.ReferenceEquals(driverOrInput, currentValue))
				{
					if (driverOrInput.IsPin && !avoidComponents.Contains(driverOrInput.Pin.Component) && driverOrInput.Pin.CanAccess())
					{
						return driverOrInput;
					}
					else if (driverOrInput.IsBlock)
					{
						return driverOrInput; //LogicBlock drivers/inputs aren't subject to pin muxes, and so don't present any access issues to obey.
					}
				}
			}
			return null;
		}
		
		public RTNetDriver PickNextInput(IEnumerable<RTComponent> avoidComponents)
		{
			RTNetDriver nextRTNetInput = this.NextDriverInputCore(m_netInputs, avoidComponents, this.CurrentInput);
			if (nextRTNetInput != null || ((CurrentInput != null) && CurrentInput.IsPin && !CurrentInput.Pin.CanAccess()))
			{
				CurrentInput = nextRTNetInput;
			}
			return nextRTNetInput;
		}

		/// <summary>
		/// Contains uses reference equality because RTNetDriver does not override Equals. While
		/// locked, only the locked driver passes this check. Returns false, leaving the current
		/// driver, when a pin driver is not accessible.
		/// </summary>
		public bool SelectDriver(RTNetDriver driver)
		{
			if (!m_netDrivers.Contains(driver))
			{
				throw new InvalidOperationException($"Selected driver cannot drive Net {DisplayName}.");
			}

			if (object.ReferenceEquals(driver, CurrentDriver))
				return true;

			if ((driver.IsPin && driver.Pin.CanAccess()) || driver.IsBlock)
			{
				CurrentDriver = driver;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Validation runs before the lock check, so an invalid input throws even when already
		/// locked. A later valid request leaves the first lock in place. A pin qualifies if it is
		/// input-ready or a self-monitoring output.
		/// </summary>
		public void LockNetInput(RTNetDriver input)
		{
			//Can't lock to a driver that isn't in the list or to a pin that cannot read.
			if(!m_netInputs.Contains(input) || (input.IsPin && !input.Pin.IsInputReady && !input.Pin.IsSelfMonitoringOutput)) {
				throw new InvalidOperationException($"Selected input cannot read from net {DisplayName}.");
			}
				
			if(NetInputsLocked) {
				return; //Ignore further locking requests, but don't throw an exception.
			}

			m_savedNetInputs = m_netInputs;
			m_netInputs = new List<RTNetDriver> {input};
			CurrentInput = input;
		}

		/// <summary>
		/// Same order as LockNetInput: validate first, then ignore repeat locks. A pin driver must
		/// be output-ready.
		/// </summary>
		public void LockNetDriver(RTNetDriver driver)
		{
			// Can't lock to a driver that isn't in the list or to a pin that cannot drive.
			if(!m_netDrivers.Contains(driver) || (driver.IsPin && !driver.Pin.IsOutputReady))  {
				throw new InvalidOperationException($"Selected driver cannot write to net {DisplayName}.");
			}

			if (NetDriversLocked) {
				return; //Ignore further locking requests, but don't throw an exception.
			}

			SavedNetDrivers = m_netDrivers; 
			m_netDrivers = new List<RTNetDriver> {driver};
			CurrentDriver = driver;
		}
		/// <summary>
		/// Restores the full list but leaves CurrentDriver as the previously locked driver.
		/// </summary>
		public void ReleaseNetDriverLock()
		{
			if(!NetDriversLocked) {
				return;
			}
				
			m_netDrivers = SavedNetDrivers;
			SavedNetDrivers = null;
		}
		
		/// <summary>
		/// As with drivers, CurrentInput keeps the locked input after release.
		/// </summary>
		public void ReleaseNetInputLock()
		{
			if(!NetInputsLocked) {
				return;
			}
			m_netInputs = m_savedNetInputs;
			m_savedNetInputs = null;
		}

		public bool SelectInput(RTNetDriver input)
		{
			if (!m_netInputs.Contains(input))
			{
				throw new InvalidOperationException($"Selected input cannot read Net {DisplayName}.");
			}
			if (object.ReferenceEquals(input, CurrentInput))
				return true;

			if ((input.IsPin && input.Pin.CanAccess()) || input.IsBlock)
			{
				CurrentInput = input;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Assigned only in the parameterless constructor, which the key constructor chains to.
		/// </summary>
		public ConnTestArray<CTNetInfo> ConnTest { get; }

		
		/// <summary>
		/// Identity is the Key alone, and GetHashCode hashes the same Key so hashed collections
		/// stay consistent.
		/// </summary>
		public bool Equals(RTNetBase other)
		{
			if (other == null) return false;

			return this.Key == other.Key;
		}

		public override bool Equals(object obj)
		{
			return this.Equals(obj as RTNetBase);
		}

		public override int GetHashCode()
		{
			return this.Key.GetHashCode();
		}

		/// <summary>
		/// Ignores pins on external hardware. A buffer pin gives true at once. Otherwise true only
		/// if some pin is output-capable and none is input-capable, so a bidirectional pin or an
		/// empty net gives false.
		/// </summary>
		public bool IsJtagBufferOrOutputOnly
		{
			get
			{
				bool pinBufferFound = false;
				bool inputFound = false;
				bool isOutput = false;

				foreach (var pin in Pins)
				{
					//We'll ignore external boards as those aren't really capable of being driven by the JTAG hardware
					//and it causes problems with things like power/ground nets that link external pins and JTAG pins.
					if (!pin.Component.Board.IsExternalHardware)
					{
						if (pin.IsBufferPin)
						{
							pinBufferFound = true;
							break;
						}
						
						//Output nets on boards may be passed through to connectors on the same board.
						if (pin.IsInputCapable)
						{
							inputFound = true;
						}
						if (pin.IsOutputCapable)
						{
							isOutput = true;
						}
					}
				}

				if (pinBufferFound || (isOutput && !inputFound)) return true;

				return false;

			}
		}

		/// <summary>
		/// Similar logic as to <see cref="HasUncontrollableDriver"/>, but this method has an additional check to see if a pin is grouped.
		/// If it is grouped, it looks at the grouped pin and if that pin can be controlled it returns true.
		/// </summary>
		public bool UncontrollableInDynamicChain
		{
			// Returns true on the first output-capable pin that is not output-ready. For an RTPin,
			// its grouped pin's readiness is checked the same way.
			get
			{
				foreach (var activePin in Pins)
				{
					if (activePin.IsOutputCapable && !activePin.IsOutputReady)
					{
						return true;
					}

					if (activePin is RTPin rtPin)
					{
						if (rtPin.GroupedPin?.IsOutputCapable == true)
						{
							if (rtPin.GroupedPin?.IsOutputReady == false)
							{
								return true;
							}
						}
					}
				}

				return false;
			}
		}

		public abstract void OutputNetInformation(NetClasses.INetOutputVisitor visitor, bool reduceTestFixtureData);
		public abstract RTNetLink RTNetLink { get; }
	}

	/// <summary>
	/// Exactly one of Pin or Block is set, by whichever constructor was used. There is no Equals
	/// override, so list lookups compare driver objects by reference.
	/// </summary>
	[ProtoBuf.ProtoContract(SkipConstructor = true, ImplicitFields = ProtoBuf.ImplicitFields.AllFields, AsReferenceDefault = true)]
	public class RTNetDriver
	{
		public readonly IActivePin Pin;
		public readonly RTLogicBlock Block;

		public bool IsPin
		{
			get
			{
				return Pin != null;
			}
		}

		public bool IsBlock
		{
			get
			{
				return Block != null;
			}
		}
		public RTNetDriver(IActivePin p)
		{
			Pin = p;
		}
		public RTNetDriver(RTLogicBlock b)
		{
			Block = b;
		}
	}

	/// <summary>
	/// Links compare and hash by DisplayName only, so two links with equal display names are equal
	/// even if board or pins differ.
	/// </summary>
	public class RTNetLink : IEquatable<RTNetLink>
	{
		public RTNetLink(RTNet net)
		{
			// A super net gets no board name; otherwise the first simple net's board is used.
			// System-board simple nets are excluded from Nets.
			BoardName = net.IsSuperNet ? null : net.SimpleNets.First().Board.Name;
			Name = net.Name;
			DisplayName = net.DisplayName;
			Pins = net.Pins;
			Nets = net.SimpleNets.Where(n => n.Board.Type != NetClasses.BoardType.SystemBoard);
		}

		public RTNetLink(RTCoupledNet net)
		{
			BoardName = null;
			Name = net.DisplayName;
			DisplayName = net.DisplayName;
			Pins = net.Pins;
			// Distinct drops simple nets shared by more than one member net.
			Nets = net.Nets.SelectMany(n => n.SimpleNets).Distinct().Where(n => n.Board.Type != NetClasses.BoardType.SystemBoard);

		}

		public RTNetLink(RTSimpleNet net)
		{
			BoardName = net.Board.Name;
			Name = net.Name;
			DisplayName = net.DisplayName;
			// Exposes the pins of the owning super net, not just those of this simple net.
			Pins = net.SuperNet.Pins;
			Nets = new List<RTSimpleNet> { net };
		}
		public string BoardName { get; }
		public string Name { get; }
		public string DisplayName { get; }
		public ReadOnlyCollection<IActivePin> Pins { get; }
		public IEnumerable<RTSimpleNet> Nets { get; }

		public bool Equals(RTNetLink other)
		{
			if (other == null) return false;

			return this.DisplayName == other.DisplayName;

		}

		public override bool Equals(object obj)
		{
			return this.Equals(obj as RTNetLink);
		}

		public override int GetHashCode()
		{
			return this.DisplayName.GetHashCode();
		}

		public override string ToString()
		{
			return this.DisplayName;
		}
	}

	/// <summary>
	/// Without SkipConstructor, protobuf-net creates instances through the private parameterless
	/// constructor below and then fills all fields implicitly.
	/// </summary>
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields, AsReferenceDefault = true)]
	public class RTOutputCell : RTCell
	{
		public readonly bool DisableValue;
		public readonly bool IsSelfMonitoringOutput;

		private RTOutputCell() { }

		public RTOutputCell(NCOutputCell ncCell, RTComponent component) : base(ncCell, component)
		{
			DisableValue = ncCell.DisableValue;
			IsSelfMonitoringOutput = ncCell.IsSelfMonitoringOutput;
		}
	}
}
