/*
 * Models a board netlist. NCMaskedValue pairs a value with a bit mask and compares values only on
 * the masked bits. NCNet keeps its own pins, pull devices, terminations, constant providers and
 * logic blocks. While it is a member of a supernet, most of its pin and termination queries are
 * forwarded to that SuperNet instead of answered locally, and cached pin lists are dropped
 * whenever pins change. NCMcdPinDisconnection swaps the supernet connector for a direct
 * pin-to-core-pin connector and back. NCNetHash sends additions through the net's board, and
 * NCOutputCell reports whether a BSDL output cell is self-monitoring.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using MELMELIA.Common;
using MELMELIA.Analysis;
using MELMELIA.Analysis.NetApi;
using MELMELIA.Errors;
using System.Linq;

namespace MELMELIA.NetClasses
{
/// <summary>
/// Serialized by protobuf over all fields, with the constructor skipped on load, so both readonly
/// fields come straight from the stream.
/// </summary>
[ProtoBuf.ProtoContract(ImplicitFields=ProtoBuf.ImplicitFields.AllFields, SkipConstructor=true)]
public struct NCMaskedValue : IEquatable<XJInteger.IntValue>
{



	public NCMaskedValue(XJInteger.IntValue value, XJInteger.IntValue mask)
	{
		// Zeroes every field of the struct before the two readonly fields are assigned.
		this = default(NCMaskedValue);
		this.Value = value;
		this.Mask = mask;
	}

	public readonly XJInteger.IntValue Value;

	public readonly XJInteger.IntValue Mask;

	public uint Width {
		get {
			// Uses the wider of the two operands, e.g. a 4-bit value with an 8-bit mask gives
			// width 8, so ToString prints 8 characters.
			return Math.Max(Value.Width, Mask.Width);
		}
	}

	public override string ToString()
	{
		var builder = new StringBuilder();
		// Walks from the most significant bit down; a clear mask bit prints X. Value 1010 with
		// mask 0110 prints "X01X".
		for (var bitpos = (int)this.Width - 1; bitpos >= 0; --bitpos) {
			if (!Mask[bitpos])
				builder.Append('X');
			else {
				builder.Append(Value[bitpos] ? '1' : '0');
			}
		}
		return builder.ToString();
	}

	public bool Equals(XJInteger.IntValue other)
	{
		// Only bits set in Mask take part, so value 1010 with mask 0110 equals 0010, because both
		// reduce to 0010 under the mask.
		return (this.Value & this.Mask) == (other & this.Mask);
	}
}


}

namespace MELMELIA.NetClasses
{


	/// <summary>
	/// Disconnection for a pin whose net sits on a supernet together with the pin's MCD core pin.
	/// Applying it replaces the connector joining the supernet to the core pin's net with a new
	/// connector between the pin and the core pin. Unapply undoes the steps in reverse order.
	/// </summary>
	internal class NCMcdPinDisconnection : NCPinDisconnection
	{
		private NCConnector m_originalConnector;
		private NCConnector m_disconnectConnector;
		public NCMcdPinDisconnection(NCPin pin) :base(pin)
		{
		}

		protected override void ApplyCore()
		{
			// The supernet must be an NCSuperNet; otherwise there are no connectors to search and
			// the call throws.
			var superNet = (m_pin.Net.SuperNet as NCSuperNet);
			if (superNet == null)
			{
				throw new System.InvalidOperationException("MCD pin is not on a supernet");
			}
			var internalMcdPin = m_pin.GetMcdCorePin();
			// Takes the first connector on the supernet that has the core pin's net among its
			// nets.
			m_originalConnector  = superNet.Connectors
				.OfType<NCConnector>()
				.FirstOrDefault(connector => connector.Nets.Any(n => (n == internalMcdPin.Net)));
			if (m_originalConnector == null)
			{
				throw new System.InvalidOperationException("Failed to find MCD connector");
			}
			// The old connector is detached before the base disconnection runs, and the
			// replacement is connected only after it.
			m_originalConnector.Disconnect();
			base.ApplyCore();
			m_disconnectConnector =	NCConnector.ConnectPins(m_pin,internalMcdPin,false);
			m_disconnectConnector.Connect();
		}

		protected override void UnapplyCore()
		{
			// Depends on the connectors stored by ApplyCore, so it must only run after a
			// successful apply; it reverses the apply order step by step.
			m_disconnectConnector.Disconnect();
			base.UnapplyCore();
			m_originalConnector.Connect();
		}

	}

	/// <summary>
	/// Represents a net from a netlist.  These may either be references to previously
	/// defined nets, or to the ends of netlist branches(pin or bsc info items).
	/// </summary>
	public class NCNet : NCNetBase
	{
		// list of resistors that are connected to this net
		private List<NCPullConnector> m_pullDevices = new List<NCPullConnector>();
		/// <summary>
		/// Terminations are stored per net; the public accessors below forward to the supernet when
		/// this net is a member of one.
		/// </summary>
		private List<NCDiffTermConnector> m_diffTerminations = new List<NCDiffTermConnector>();
		private List<NCBiasTermConnector> m_biasTerminations = new List<NCBiasTermConnector>();
		//we keep a separate list of logic blocks that this net is *directly* connected to, not via a superblock
		private List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> m_logicBlocks = new List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>();

		/// <summary>
		/// Pins attached through AddPin; supernet-wide queries read this list only when the net is
		/// its own supernet.
		/// </summary>
		public PinList DirectlyConnectedPins { get; } = new PinList();

		public NCBoard Board { get; internal set; }

		public override NCCircuit Circuit
		{
			// Null when the net has no board.
			get { return this.Board?.Circuit; }
		}

		/// <summary>
		/// Fixed at construction from the isAutoCreated argument.
		/// </summary>
		public bool IsCreatedNet { get; }

		/// <summary>
		/// Lazily built caches; ClearPinTypeCache resets all four to null so the next read rebuilds
		/// them.
		/// </summary>
		private List<NCPin> m_inputPins;
		private List<NCPin> m_outputPins;
		private List<NCPin> m_localGroupedOutputPins;
		private bool? m_hasAcPins;	//whether this net contains atleast one AC pin


		public override int PullCount
		{
			get { return m_pullDevices.Count; }
		}

		public override IEnumerable<NCPullConnector> PullConnectors
		{
			get { return m_pullDevices.AsReadOnly(); }
		}

		public override IEnumerable<NCDiffTermConnector> DiffTermConnectors
		{
			get
			{
				// The constructor sets SuperNet to this, so equality means a standalone net;
				// otherwise the supernet's combined list is returned. LocalDiffTermConnectors
				// always returns this net's own list.
				if (this.SuperNet == this)
				{
					return m_diffTerminations.AsReadOnly();
				}
				else
				{
					return this.SuperNet.DiffTermConnectors;
				}
			}
		}

		internal IEnumerable<NCDiffTermConnector> LocalDiffTermConnectors
		{
			get
			{
				return m_diffTerminations.AsReadOnly();
			}
		}

		public override IEnumerable<NCBiasTermConnector> BiasTermConnectors
		{
			get
			{
				if (this.SuperNet == this)
				{
					return m_biasTerminations.AsReadOnly();
				}
				else
				{
					return this.SuperNet.BiasTermConnectors;
				}
			}
		}

		internal IEnumerable<NCBiasTermConnector> LocalBiasTermConnectors {
			get {
				return m_biasTerminations.AsReadOnly();
			}
		}

		public override int BiasTermConnectorCount
		{
			get
			{
				if (this.SuperNet == this)
				{
					return m_biasTerminations.Count;
				}
				else
				{
					return this.SuperNet.BiasTermConnectorCount;
				}
			}
		}

		public override IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> LogicBlocks
		{
			get { return m_logicBlocks.AsReadOnly(); }
		}

		public override IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> CompleteLogicBlocks
		{
			// A block counts as complete when it has no superblocks and reports BlockComplete. The
			// filter is re-run on every enumeration, so CompleteLogicBlockCount re-evaluates each
			// time it is read.
			get { return m_logicBlocks.Where(block => { return (block.Key.SuperBlocks.Count == 0 && block.Key.BlockComplete); } ); }
		}

		public override int LogicBlockCount
		{
			get { return m_logicBlocks.Count; }
		}

		public override int CompleteLogicBlockCount
		{
			get { return CompleteLogicBlocks.Count(); }
		}

		/// <summary>
		/// Duplicate pairs are not checked. Every attached block, the new one included, is marked
		/// dirty, and the default-driver and constant check then re-runs.
		/// </summary>
		internal override void AddLogicBlock(NCLogicBlock block, NCLogicBlockIOType IOvalue)
		{
			var blockPair = new KeyValuePair<NCLogicBlock, NCLogicBlockIOType>(block, IOvalue);
			this.m_logicBlocks.Add(blockPair);
			foreach (var item in LogicBlocks)
			{
				item.Key.MarkBlockCompleteDirty();
			}
			this.CheckDefaultDriverAndConstantNet(null);
		}

		internal override void RemoveLogicBlock(NCLogicBlock block)
		{
			// All blocks are marked dirty before the removal, so the block being removed is
			// flagged too.
			foreach (var item in LogicBlocks)
			{
				item.Key.MarkBlockCompleteDirty();
			}

			// Only the first pair for the block is removed. The break right after Remove stops the
			// foreach before it would advance over the modified list.
			foreach (var item in m_logicBlocks)
			{
				if (item.Key == block)
				{
					m_logicBlocks.Remove(item);
					break;
				}
			}

			//we also have to remove this block from m_encontrolBlocks,m_dircontrolBlocks
			RemoveDirControlLogicBlock(block);
			RemoveEnableControlLogicBlock(block);
			this.CheckDefaultDriverAndConstantNet(null);
		}

		internal override void MarkLogicBlocksDirty()
		{
			foreach (var item in m_logicBlocks)
			{
				item.Key.MarkBlockCompleteDirty();
			}
		}

		internal override IEnumerable<NCLogicBlock> DirControlLogicBlocks
		{
			get
			{
				return m_dircontrolBlocks;
			}
		}

		internal override IEnumerable<NCLogicBlock> EnableControlLogicBlocks 
		{
			get
			{
				return m_encontrolBlocks;
			}
		}

		public override string DisplayName 
		{
			get 
			{
				// Prefixes the board name when the circuit asks for it or the board is not Simple,
				// e.g. board "B1" and net "CLK" give "B1.CLK".
				if (Board != null && (ShouldDisplayBoardName || (Board.Type != BoardType.Simple)))
				{
					return Board.Name + "." + Name;
				}
				return Name;
			}
		}


		public override string Key
		{
			get
			{
				// Unlike DisplayName, it always qualifies with the board when there is one, so
				// equal net names on different boards get distinct keys.
				if (Board == null)
				{
					return Name;
				}

				return Board.Name + "." + Name;
			}
		}


		public List<KeyValuePair<NCPin, FloatValue>> InternalPullList { get; } = new List<KeyValuePair<NCPin, FloatValue>>();
		public List<NCCouplingConnector> CouplingConnectors { get; } = new List<NCCouplingConnector>();
		internal NCCoupledNet UnderlyingCoupledNet { get { return m_coupledNet; } }
		/// <summary>
		/// Prefers this net's own coupled net, then the supernet's; the setter attaches all
		/// observers to a non-null new value.
		/// </summary>
		public override NCCoupledNet CoupledNet
		{
			get
			{
				if (m_coupledNet != null)
				{
					return m_coupledNet;
				}

				if (this.SuperNet != this)
				{
					return this.SuperNet.CoupledNet;
				}

				return m_coupledNet;
			}
			internal set
			{
				m_coupledNet = value;
				if (value != null)
				{
					m_observers.AttachAllTo(value);
				}
			}
		}

		/// <summary>
		/// Every net starts unclassified, registers the compliance-pins check and acts as its own
		/// supernet.
		/// </summary>
		public NCNet(string name, bool isAutoCreated = false) : base(name)
		{
			this.m_checks.Add(new NCNetBase.CompliancePinsCheck(this));
			this.IsCreatedNet = isAutoCreated;
			this.m_category = NetCategory.Unclassified;
			this.SuperNet = this;
		}

		/// <summary>
		/// Returns null on success or when the pin is already on this net. It returns an Error,
		/// without changing anything, when the pin belongs to another net.
		/// </summary>
		public Error AddPin(NCPin pin)
		{
			if (pin.Net == this)
			{
				return null;
			}
			else if (pin.Net != null)
			{
				return new Error($"Pin {pin.ToLink()} is already assigned to net {((NCNetBase)pin.Net).ToLink()}, cannot assign to net {((NCNetBase)this).ToLink()}");
			}
			else
			{
				this.DirectlyConnectedPins.Add(pin);
				pin.Net = this;
				// A NotConnected net becomes Unclassified once it holds more than one pin, e.g.
				// when a second pin is added.
				if (this.Category == NetCategory.NotConnected && this.DirectlyConnectedPins.Count > 1)
				{
					this.Category = NetCategory.Unclassified;
				}

				this.ClearPinTypeCache();

				//if net is in logic block, re-associate it with any changed results
				if (pin.Component != null && (pin.Component.ComponentType & NCCompType.Logic) != 0)
				{
					// For a pin of a Logic component, every attached block is queued in the
					// circuit's pending logic updates.
					foreach (var item in LogicBlocks)
					{
						this.Circuit.PendingLogicUpdates.Add(item.Key);
					}
				}
				((ICheck)this.m_defaultDriverAndConstantNetCheck).Check();
				return null;
			}
		}

		public void RemovePin(NCPin pin)
		{
			// The pin's Net is cleared and the caches are reset. Pins of Logic components also
			// detach every logic block from this net.
			this.DirectlyConnectedPins.Remove(pin);
			pin.Net = null;

			this.ClearPinTypeCache();

			//if net is in logic block, re-associate it with any changed results
			if (pin.Component != null && (pin.Component.ComponentType & NCCompType.Logic) != 0)
			{
				ForceUpdateAllLogicBlocks();
			}
		}

		private void ForceUpdateAllLogicBlocks()
		{
			//remove all physical logic blocks from this net
			//call the update logic routine to look for other nets 
			//will cause the logic routine to automatically re-attach them to blocks as they are already there.
			var blocksToRemove = new List<NCLogicBlock>();
			foreach (var item in LogicBlocks)
			{
				this.Circuit.PendingLogicUpdates.Add(item.Key);
				blocksToRemove.Add(item.Key);
			}
			foreach (var item in blocksToRemove)
			{
				this.RemoveLogicBlock(item);
			}
		}

		public bool UnderlyingDontTouch
		{
			get
			{
				return m_dontTouch;
			}
		}

		/// <summary>
		/// After the list changes, the default-driver and constant check re-runs; pendingChecks is
		/// passed through and may be null.
		/// </summary>
		public void AddConstantProvider(ConstantProviderBase cp,PendingChecksCollection<NCNetBase> pendingChecks = null)
		{
			this.m_constants.Add(cp);
			this.CheckDefaultDriverAndConstantNet(pendingChecks);
		}


		internal void RemoveConstantProvider(ConstantProviderBase cp, PendingChecksCollection<NCNetBase> pendingChecks = null)
		{
			this.m_constants.Remove(cp);
			this.CheckDefaultDriverAndConstantNet(pendingChecks);
		}

		/// <summary>
		/// Sets both the visible and the underlying category and records whether the setting came
		/// from outside. A member net also makes its supernet re-evaluate its name.
		/// </summary>
		public void SetAsPowerGroundNet(NetCategory cat,bool fromExternal = false)
		{
			this.Category = cat;
			this.UnderlyingCategory = cat;
			this.NetCategorySetExternally = fromExternal;
			if (this.SuperNet != this)
			{
				((NCSuperNet)(this.SuperNet)).ReevaluateName();
			}
		}

		internal override void DetermineNetCategory(AccessibilityContext context)
		{
			// A coupled net categorises its coupled net first and then still runs the local steps
			// below. A supernet member instead delegates to the supernet and returns.
			if (m_coupledNet != null)
			{
				CoupledNet.DetermineNetCategory(context);
				CoupledNet.DetermineNetAccessibility(context);
			}
			else if (this != SuperNet)
			{
				SuperNet.DetermineNetCategory(context);
				SuperNet.DetermineNetAccessibility(context);
				return;
			}

			// Power and ground nets keep their category. Only TAP and TerminationRef are
			// re-applied through SetCategory with the context; other categories are left as they
			// are.
			if (this.IsPowerGround)
				return;

			if (this.Category == NetCategory.TAP)
			{
				this.SetCategory(NetCategory.TAP, context);
			}
			else if (this.Category == NetCategory.TerminationRef)
			{
				this.SetCategory(NetCategory.TerminationRef, context);
			}
		}

		public void RemoveNetTapClassification()
		{
			// Power and ground nets keep their visible category and only lose the underlying one;
			// other nets go back to Unclassified. The TRST flag is always cleared.
			if (this.Category == NetCategory.Power || this.Category == NetCategory.Ground)
			{
				this.UnderlyingCategory = NetCategory.Unclassified;
			}
			else
			{
				this.Category = NetCategory.Unclassified;
			}
			this.IsTrstNet = false;
		}

		public override int InternalPullCount { get { return InternalPullList.Count; } }

		public override IEnumerable<KeyValuePair<NCPin, FloatValue>> InternalPulls { get { return InternalPullList; } }

		/// <summary>
		/// Derives the float value from the pull devices and returns false when a pull conflicted
		/// with a value not set by an internal pull.
		/// </summary>
		internal override bool SetFloatValue()
		{
			var floatVal = FloatValue.None;
			var allOK = true;

			if (this.m_pullDevices.Count == 0)
			{
				this.FloatValue = FloatValue.None;
			}
			foreach (var c in m_pullDevices)
			{
				//get the net at the other end of this connector (may be the same net)
				NCNet net;
				NCPin pin;
				NCNet otherNet;
				var refdes = c.From.Component.Reference;
                // The pulled end is From unless From's net is power or ground, in which case To is
                // used; the opposite end then decides the direction.
                if (!c.From.Net.IsPowerGround)
				{
					pin = c.From;
					net = c.From.Net;
					otherNet = c.To.Net;
				}
				else
				{
					pin = c.To;
					net = c.To.Net;
					otherNet = c.From.Net;
				}

				// floatVal is not reset per connector. A far net that is neither power nor ground
				// keeps the previous connector's value, which is None for the first connector.
				if (otherNet.Category == NetCategory.Ground)
				{
					floatVal = FloatValue.Pulldown;
				}
				else if (otherNet.Category == NetCategory.Power)
				{
					floatVal = FloatValue.Pullup;
				}

				// An unset net simply takes the value. A net already holding the same value is
				// left as it is.
				var flt = net.FloatValue;
				if (flt == FloatValue.None)
				{
					//if net value was not set previously
					//set this pull to be its value and continue
					net.FloatValue = floatVal;

				}
				else if (net.FloatValue != floatVal)
				{
					//the net value was previously set, but now we are going to
					//set it to a different value, try and work out what to do
					if (net.FloatSetBy == FloatSource.Internal)
					{
						//internal pulls are the strongest, so just override
						//self-monitoring for instance, has this case
						net.FloatValue = floatVal;
					}
					else	//if the value was not set by an internal pull - set by actual components
					{
						//firstly, check that the previous float value is straight pullup,pulldown and not conflicting
						if (!net.CheckConflictingPulls())
						{
							// If CheckConflictingPulls reports a conflict, the net is left
							// floating as None instead of taking either pull.
							net.FloatValue = FloatValue.None;
						}
						else
						{
							net.FloatValue = floatVal;
						}

						// The far net is rechecked as well unless it is power or ground.
						if (!otherNet.IsPowerGround)
						{
							otherNet.CheckConflictingPulls();
						}
						allOK = false;
					}
				}
			}

			return allOK;
		}

		internal void AddPullDevice(NCPullConnector c)
		{
			m_pullDevices.Add(c);
			// Observers are attached to each new pull connector, as they are for bias terminations
			// and coupled nets.
			m_observers.AttachAllTo(c);
		}

		internal void RemovePullDevice(NCPullConnector c)
		{
			m_pullDevices.Remove(c);
		}

		internal void AddCouplingCap(NCCouplingConnector c)
		{
			CouplingConnectors.Add(c);
		}

		internal void RemoveCouplingCap(NCCouplingConnector c)
		{
			CouplingConnectors.Remove(c);
		}

		internal void AddDiffTerm(NCDiffTermConnector tc)
		{
			m_diffTerminations.Add(tc);
		}

		internal void RemoveDiffTerm(NCDiffTermConnector tc)
		{
			m_diffTerminations.Remove(tc);
		}

		internal void AddBiasTerm(NCBiasTermConnector tc)
		{
			m_observers.AttachAllTo(tc);
			m_biasTerminations.Add(tc);
		}

		internal void RemoveBiasTerm(NCBiasTermConnector tc)
		{
			m_biasTerminations.Remove(tc);
		}

		public override bool IsPinConnected(NCPin pin)
		{
			if (this != SuperNet)
			{
				return SuperNet.IsPinConnected(pin);
			}

			// A pin without a PinNum is never reported as connected, even when it is in the list.
			if (pin.PinNum != null && DirectlyConnectedPins.Contains(pin))
			{
				return true;
			}

			return false;
		}

		public override int ConnectedPinCount
		{
			get
			{
				if (this == SuperNet)
				{
					return DirectlyConnectedPins.Count;
				}

				return SuperNet.ConnectedPinCount;
			}
		}

		public override IEnumerable<NCPin> ConnectedPinsWithName(string name)
		{
			if (this != SuperNet)
			{
				return SuperNet.ConnectedPinsWithName(name);
			}

			if (name == null)
			{
				return Enumerable.Empty<NCPin>();
			}

			// Matches names with ordinal, case-insensitive comparison; a null name yields no pins,
			// and pins without names never match.
			return DirectlyConnectedPins.Where(pin => { return pin.Name != null && String.Compare(name, pin.Name, StringComparison.OrdinalIgnoreCase) == 0; });
		}

		internal override void ClearPinTypeCache()
		{
			m_inputPins = null;
			m_outputPins = null;
			m_localGroupedOutputPins = null;
			m_hasAcPins = null;
			// A supernet's caches are built from its members, so they are cleared as well.
			if (this != SuperNet)
			{
				SuperNet.ClearPinTypeCache();
			}
		}
		
		public override IEnumerable<NCPin> ConnectedInputPins
		{
			get
			{
				if (this != SuperNet)
				{
					return SuperNet.ConnectedInputPins;
				}
				if (m_inputPins == null)
				{
					// Inputs are pins with an input scan cell, pins of External components, or
					// pins with a control cell that are JTAG self-monitoring outputs.
					var ret = DirectlyConnectedPins.Where((pin) => (pin.ScanCellI != null || (pin.Component.ComponentType & NCCompType.External) != 0 ||
							 (pin.ScanCellC != null && pin.IsJtagSelfMonitoringOutput)));
					m_inputPins = new List<NCPin>(ret);
				}
				return m_inputPins;
			}
		}

		public override IEnumerable<NCPin> ConnectedOutputPins
		{
			get
			{
				if (this != SuperNet)
				{
					return SuperNet.ConnectedOutputPins;
				}
				if (m_outputPins == null)
				{
					// Outputs are pins with an output scan cell or pins of External components.
					var newPins = DirectlyConnectedPins.Where ((pin) => ((pin.ScanCellO != null) ||
						(pin.Component.ComponentType & NCCompType.External) != 0));
					m_outputPins = new List<NCPin>(newPins);
				}
				return m_outputPins;
			}
		}

		public override IEnumerable<NCPin> ConnectedCoupledOutputPins {
			get {
				// Uses the supernet's coupled net when there is one, otherwise this net's own
				// output pins.
				if (SuperNet.CoupledNet != null) {
					return SuperNet.CoupledNet.ConnectedCoupledOutputPins;
				}
				return ConnectedOutputPins;
			}
		}

		public override bool HasACPins
		{
			get
			{
				if (this == SuperNet)
				{
					// Computes the base result once and stores it in m_hasAcPins until the cache
					// is cleared.
					return (m_hasAcPins ?? (m_hasAcPins = base.HasACPins)).Value;
				}
				else
				{
					return SuperNet.HasACPins;
				}
			}
		}

		public override IEnumerable<NCPin> AllConnectedPins
		{
			get
			{
				if (this != SuperNet)
				{
					return SuperNet.AllConnectedPins;
				}
				return this.DirectlyConnectedPins.AsReadOnly();
			}
		}

		public override IEnumerable<NCPin> AllCoupledPins
		{
			get
			{
				if (m_coupledNet != null)
				{
					return m_coupledNet.AllCoupledPins;
				}
				if (SuperNet != this)
				{
					return SuperNet.AllCoupledPins;
				}
				return AllConnectedPins;
			}
		}

		public override IDescriptor ToDescriptor()
		{
			return new NetDescriptor (this.Board.Name, this.Name) { DisplayBoardName = ShouldDisplayBoardName };
		}

		public override IEnumerable<NCPin> ConnectedCoupledGroupedOutputPins {
			get {
				if (m_coupledNet != null) {
					return m_coupledNet.ConnectedCoupledGroupedOutputPins;
				}
				if (SuperNet != this) {
					return SuperNet.ConnectedCoupledGroupedOutputPins;
				}
				// Snapshot of ConnectedGroupedOutputPins, reset by ClearPinTypeCache.
				if (m_localGroupedOutputPins == null) {
					m_localGroupedOutputPins = new List<NCPin>(ConnectedGroupedOutputPins);
				}
				return m_localGroupedOutputPins;
			}
		}

		//nets is a container for nets that might make us connected to a net
		//if any are of the desired type and are connected to us then we are connected
		//we work both ways: if this object is a super-net, and the search object
		//is part of the supernet then we return true
		public override bool IsConnected(List<NCNetBase> nets)
		{
			if (this != SuperNet)
			{
				return SuperNet.IsConnected(nets);
			}

			// Returns true when the list holds this net itself or an NCSuperNet whose members
			// include it; other entries are skipped.
			foreach (var item in nets)
			{
				if (item is NCNet)
				{
					if (this != item)
						continue;
					return true;
				}

				if (item is NCSuperNet)
				{
					foreach (var net in (item as NCSuperNet).MemberNets)
					{
						if (this == net)
							return true;
					}
				}
			}

			return false;
		}


		public override string ToString()
		{
			return "{NCNet: " + DisplayName + "}";
		}

		public override void OutputNetInformation(INetOutputVisitor visitor)
		{
			OutputPinInformation(visitor);
		}

		internal void OutputPinInformation(INetOutputVisitor visitor)
		{
			// Pins are listed in component order, then pin-number order, using the shared
			// comparers.
			var pins = DirectlyConnectedPins.OrderBy(p => p.Component, NCComponentComparer.Instance).ThenBy(p => p.PinNum, PinComparer.Instance);

			foreach (var pin in pins)
			{
				NCCompType type = pin.Component.ComponentType;

				string typeStr = type.GetReportOutputDescription();
				string functions = "";
				if (pin.Component.IsJtagComponent)
				{
					var builder = new StringBuilder();
					// JTAG pins get a text such as "O = 12, I = -, C = 11 (disable = True)", with
					// " DD" or " DI" added when the pin is the default driver or the default
					// input.
					builder.AppendFormat("O = {0}, I = {1}, C = {2} (disable = {3})", 
					           FormatScanCell(pin.ScanCellO),
					           FormatScanCell(pin.ScanCellI),
					           FormatScanCell(pin.ScanCellC),
					           pin.ScanCellO == null ? "-" : pin.ScanCellO.DisableValue.ToString()
					);
					if (this.DefaultDriverPin == pin)
						builder.Append(" DD");
					if (this.DefaultInputPin == pin)
						builder.Append(" DI");
					functions = builder.ToString();
				}
				visitor.VisitPin(pin.DisplayName, pin.ToDescriptor(), pin.Name, typeStr, functions);
			}
		}

		private static string FormatScanCell(NCCell cell)
		{
			if (cell == null)
				return "-";
			return cell.Index.ToString();
		}

		/// <summary>
		/// True only when both the board and its circuit exist and the circuit enables board names
		/// for nets.
		/// </summary>
		private bool ShouldDisplayBoardName { get { return Board != null && Board.Circuit != null && Board.Circuit.ShouldDisplayBoardNamesForNets; } }
	}
}

namespace MELMELIA.NetClasses
{
	using MELMELIA.Collections;
	/// <summary>
	/// Nets are keyed by Name. Add does not insert anything itself: it needs a board and passes the
	/// net to the board's AddNet. AddToCollection performs the real keyed insert.
	/// </summary>
	public class NCNetHash : KeyedCollection<string,NCNet>
	{
		public NCNetHash()
		{
			SelectKey = (n) => n.Name;
		}

		public override void Add(NCNet item)
		{
			if (item.Board == null)
				throw new Exception("Cannot add Net without a reference to a Board.");

			item.Board.AddNet(item);
		}

		internal void AddToCollection(NCNet item)
		{
			base.Add(item);
		}

		/// <summary>
		/// Copies every net into a new SortedListOfNets, leaving this collection unchanged.
		/// </summary>
		internal SortedListOfNets GenerateSortedList()
		{
			var list = new SortedListOfNets();
			foreach (var n in this)
				list.Add(n);

			return list;
		}
	}
}

namespace MELMELIA.NetClasses
{
public class NCOutputCell : NCCell
{

	public int ControlCell { get; set; }
	public bool DisableValue { get; set; }
	public NCCellDisableResult DisableResult { get; set; }

	public NCOutputCell()
		:
		base()
	{
		// -1 serves as the initial control cell index, and the disable value starts as true.
		this.ControlCell = -1;
		this.DisableValue = true;
	}

	public bool IsSelfMonitoringOutput {
		get {
			// A component without BSDL data is never self-monitoring.
			if (this.Component.Bsdl == ComponentBsdlInfo.Null)
			{
				return false;
			}
			NCCellType cellType = this.Component.Bsdl.CellTypes[this.CellTypeName];
			// A cell is self-monitoring when its cell type, in the context matching its function
			// (bidirectional output, two-state or three-state output), takes its EXTEST data from
			// PO.
			if (this.Function == NCCellFunction.Bidir && cellType[NCCellContext.BidirOut, NCCellInstr.EXTEST] == NCCellDatasource.PO)
			{
				return true;
			}
			if (this.Function == NCCellFunction.Output2 && cellType[NCCellContext.Output2, NCCellInstr.EXTEST] == NCCellDatasource.PO)
			{
				return true;
			}
			if (this.Function == NCCellFunction.Output3 && cellType[NCCellContext.Output3, NCCellInstr.EXTEST] == NCCellDatasource.PO)
			{
				return true;
			}
			return false;
		}
	}

}


}
