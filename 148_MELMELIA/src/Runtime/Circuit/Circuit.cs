/*
 * Defines the runtime nodes and constraints of a logic block, both serialized with protobuf-net.
 * An RTLogicBlockNode wraps either a component pin or an internal net. It carries its column index
 * in the block's truth table, its input and output capability flags, and optional lists of the
 * nodes it enables or whose direction it sets. Its pull-value properties work out whether the
 * node's net always sits at its pull value when the logic is not driving it. An RTLogicConstraint
 * ties a node to a drive value, an output type or either one, and ConflictsWith tests a
 * truth-table value against it by constraint type.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Runtime.Circuit
{
    // A node of a runtime logic block: either a component pin or an internal link net
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
    public class RTLogicBlockNode
    {
        /// <summary>
        /// This is the complete list of RTLogicBlockNode that are expected to follow this pin - e.g.: set to normal,
        /// pulled high/low or high Z
        /// </summary>
        [ProtoMember(1, AsReference = true)]
        private List<RTLogicBlockNode> m_enableControlledNodes = null;

        /// <summary>
        /// Like the enable list, this stays null until a direction link is added, and
        /// IsDirectionPin is true exactly when it is non-null, even if only an empty sequence was
        /// added.
        /// </summary>
        [ProtoMember(2, AsReference = true)]
        private List<RTLogicBlockNode> m_directionControlledNodes = null;

        /// <summary>
        /// This is useful to protobuf proper serialisation
        /// </summary>
        [ProtoMember(3)] private readonly RTPin Pin;

        /// <summary>
        /// True for nodes built from a net rather than a pin; such nodes have a null Pin, so
        /// DisplayName falls back to the net's name.
        /// </summary>
        [ProtoMember(5)] public readonly bool IsInternalNode;

        [ProtoMember(4)] public RTNet RelevantNet { get; internal set; }
        /// <summary>
        /// Column of this node in the truth table; ResetIndex rewrites it after other nodes are
        /// removed, so it must stay in step with the table's pin order.
        /// </summary>
        [ProtoMember(6)] public int NodeIndex { get; private set; }

        /// <summary>
        /// This is true if this pin could be driving into the logic block
        /// </summary>
        [ProtoMember(7)] public bool IsInputCapable { get; internal set; }

        /// <summary>
        /// This is true if this pin could be driven by the logic block
        /// </summary>
        [ProtoMember(8)] public bool IsOutputCapable { get; internal set; }

        public string DisplayName
        {
            get
            {
                return (Pin != null)
                    ? Pin.DisplayName
                    : RelevantNet?.DisplayName;
            }
        }

        public string VerboseName
        {
            get
            {
                if (IsInternalNode)
                    return "link-net " + DisplayName;
                // Pin nodes show both the pin name and the name of the net they sit on.
                return String.Format("pin {0} (on net {1})", DisplayName, RelevantNet.DisplayName);
            }
        }

        public bool IsEnablePin
        {
            // A non-null list marks an enable pin, so calling AddEnableControlledNodes with an
            // empty sequence still makes this an enable pin.
            get { return m_enableControlledNodes != null; }
        }

        public IEnumerable<RTLogicBlockNode> EnableControlledNodes
        {
            get
            {
                var n = m_enableControlledNodes;
                // An unset list yields an empty sequence, so callers can enumerate without a null
                // check.
                return n ?? Enumerable.Empty<RTLogicBlockNode>();
            }
        }

        [ProtoMember(9)]
        public TTPinVal DisableValue { get; internal set; }

        [ProtoMember(10)]
        public TTPinVal EnableValue { get; internal set; }

        public bool IsDirectionPin
        {
            get { return m_directionControlledNodes != null; }
        }

        public IEnumerable<RTLogicBlockNode> DirectionControlledNodes
        {
            get
            {
                var n = m_directionControlledNodes;
                return n ?? Enumerable.Empty<RTLogicBlockNode>();
            }
        }

        public RTLogicBlockNode(RTPin rtPin, NCPin ncPin, int nodeIndex)
        {
            Pin = rtPin;
            NodeIndex = nodeIndex;
            IsInternalNode = false;
            // The net comes from the runtime pin; ncPin is not stored.
            RelevantNet = rtPin.Net;
        }

        public RTLogicBlockNode(RTNetBase net, int nodeIndex)
        {
            NodeIndex = nodeIndex;
            IsInternalNode = true;

            // Only an RTNet is kept as RelevantNet; for an RTCoupledNet it stays null, and so does
            // DisplayName.
            if (net is RTNet)
            {
                RelevantNet = (RTNet)net;
            }
            else if (net is RTCoupledNet)
            {
                RelevantNet = null;
            }
        }

        internal void AddEnableControlledNodes(IEnumerable<RTLogicBlockNode> nodes)
        {
            if (m_enableControlledNodes == null)
            {
                // The first call copies the sequence into a new list and later calls append, so a
                // node added twice appears twice.
                m_enableControlledNodes = new List<RTLogicBlockNode>(nodes);
            }
            else
            {
                m_enableControlledNodes.AddRange(nodes);
            }
        }

        internal void AddDirectionControlledNodes(IEnumerable<RTLogicBlockNode> nodes)
        {
            if (m_directionControlledNodes == null)
            {
                m_directionControlledNodes = new List<RTLogicBlockNode>(nodes);
            }
            else
            {
                m_directionControlledNodes.AddRange(nodes);
            }
        }

        internal void ResetIndex(int index)
        {
            NodeIndex = index;
        }

        internal void ClearEnableDirControlledNodes()
        {
            // Setting these to null rather than emptying them also clears IsEnablePin and
            // IsDirectionPin, so a rebuild starts with no control roles.
            m_enableControlledNodes = null;
            m_directionControlledNodes = null;
        }

        /// <summary>
        /// This returns true if this logic block node represents the pin given
        /// </summary>
        /// <param name="pin">the pin of interest</param>
        /// <returns>true if this node represents the pin, false otherwise</returns>
        public bool IsNodeConstructedFromPin(IActivePin pin)
        {
            // Only pin nodes can match; internal nodes have a null Pin and always return false.
            if (Pin != null && Pin.Equals(pin))
            {
                return true;
            }

            return false;
        }

        public bool IsNodePulledInputAlwaysAtFloatValue
        {
            get
            {
                if (IsOutputCapable)
                    return false;

                // The node qualifies only if no logic block on its net has an output-capable node
                // for that net; after that it falls through to the pull check.
                if (RelevantNet.LogicBlocks.Where(b => b.GetRTNode(RelevantNet).IsOutputCapable).Any())
                    return false;

                return IsNodeAlwaysAtPullValueWhenLogicNotDriving;
            }
        }

        public bool IsNodeAlwaysAtPullValueWhenLogicNotDriving
        {
            get
            {
                // A net with no pull has no value to rest at.
                if (RelevantNet.Float == FloatValue.None)
                    return false;

                // other output pins are fine
                // targets are not, because we don't know exactly what they're doing
                // so if there is a target on a net then we can't say what the value will be when logic isn't driving it
                return !RelevantNet.Pins.Any(p => MightPinBeDrivenByNonLogicDriver(p));
            }
        }

        /// <summary>
        /// Counts test components, components of type Board or None, and any output-capable pin as
        /// possible drivers outside the logic.
        /// </summary>
        private static bool MightPinBeDrivenByNonLogicDriver(IActivePin p)
        {
            if (p.Component.Type.IsTestComponent())
                return true;

            if (p.Component.Type == NCCompType.Board || p.Component.Type == NCCompType.None)
                return true;

            if (p.IsOutputCapable)
                return true;

            return false;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }

    [ProtoContract(SkipConstructor = true)]
    public partial class RTLogicConstraint
    {
        [ProtoMember(1)] public readonly RTLogicBlockNode Node;
        [ProtoMember(2)] public readonly DriveValue Value;
        [ProtoMember(3)] public readonly TTOutputType OutputType;
        [ProtoMember(4)] public readonly bool IsPwrGndConstraint;
        public readonly bool IsConnTestConstantConstraint;
        public bool IsXJEaseImplicitConstraint = false;
        public bool IsWriteWhilstReadingConstraint = false;
        /// <summary>
        /// A temp constraints that allows to restrict the set of solutions 
        /// and protect against getting into unsafe states for the current logic block.
        /// </summary>
        public bool IsSafeBitStreamTempConstraint = false; 
        public bool IsReadingConstraint = false;
        public bool SetAsOtherInputs = false;

        [ProtoMember(5)] public readonly RTLogicConstraintType ConstraintType;

        [ProtoMember(6)] public readonly FileLocation Location;

        public string BusAndBit;

        public bool HasBeenScanned;

        public string Key
        {
            get
            {
                // Built from node, type, output type and value only, so constraints that differ
                // just in location or flags share a key.
                return String.Format("Node:{0},Type:{1},OutputType:{2},Value:{3}", Node, ConstraintType, OutputType, Value);
            }
        }

        // Constraints that this constraint overrides; adding one clears the
        // overridden constraint's own list of overridden constraints
        public List<RTLogicConstraint> OverriddenConstraints { get; private set; }

        public void AddOverriddenConstraint(RTLogicConstraint overriddenConstraint)
        {
            if (OverriddenConstraints == null)
            {
                OverriddenConstraints = new List<RTLogicConstraint>();
            }

            OverriddenConstraints.Add(overriddenConstraint);
            // Clearing the overridden constraint's own list keeps overrides one level deep: once A
            // overrides B, B no longer lists what it had overridden.
            if (overriddenConstraint.OverriddenConstraints != null)
            {
                overriddenConstraint.OverriddenConstraints.Clear();

            }
        }

		public bool ConflictsWith(TTPinVal val)
		{
			switch (ConstraintType)
			{
				case RTLogicConstraintType.DriveValueOnly:
					return val.ConflictsValueWith(Value);
				case RTLogicConstraintType.OutputTypeOnly:
					return val.ConflictsValueWith(OutputType);
				case RTLogicConstraintType.DriveValueOrOutput:
					// For the either-or type, a value conflicts only when it conflicts with both
					// the drive value and the output type; matching either one satisfies it.
					if (val.ConflictsValueWith(Value))
					{
                        return val.ConflictsValueWith(OutputType);
                    }
					return false;
				default:
					// ConflictsWith throws for an unrecognised type, while ToString instead prints
					// a placeholder text.
					throw new ArgumentException("Unknown Constraint type");
			}
		}

		/// <summary>
		/// Row indices tied to this constraint; the factory's RemoveNodes gathers them for every
		/// constraint on a removed node and deletes those rows.
		/// </summary>
		public readonly List<int> AttachedRows = new List<int>();
		public readonly List<RTLogicConstraint> SwappedOutConstraints = new List<RTLogicConstraint>();

		/// <summary>
		/// Sets only the node and location; each public constructor then fills the fields of its
		/// own constraint type and leaves the others at their defaults.
		/// </summary>
		private RTLogicConstraint(RTLogicBlockNode node, FileLocation loc)
		{
			Node = node;
			Location = loc;
		}

		public RTLogicConstraint(RTLogicBlockNode n, DriveValue val, bool isPwrGnd, bool isConnTestConst, FileLocation loc)
			: this(n, loc)
		{
			Value = val;
			IsPwrGndConstraint = isPwrGnd;
			IsConnTestConstantConstraint = isConnTestConst;
			ConstraintType = RTLogicConstraintType.DriveValueOnly;
		}

		public RTLogicConstraint(RTLogicBlockNode n, TTOutputType type, FileLocation loc)
			: this(n, loc)
		{
			OutputType = type;
			IsPwrGndConstraint = false;
			IsConnTestConstantConstraint = false;
			ConstraintType = RTLogicConstraintType.OutputTypeOnly;
            // A ReadSignal output type also marks this as a reading constraint.
            if(type == TTOutputType.ReadSignal)
            {
                IsReadingConstraint = true;
            }
		}

		/// <summary>
		/// The either-or form is never a power or ground constraint, so isPwrGnd is not taken as a
		/// parameter.
		/// </summary>
		public RTLogicConstraint(RTLogicBlockNode n, DriveValue val, TTOutputType type, bool isConnTestConst, FileLocation loc)
			: this(n, loc)
		{
			OutputType = type;
			Value = val;
            IsPwrGndConstraint = false;
            IsConnTestConstantConstraint = isConnTestConst;
            ConstraintType = RTLogicConstraintType.DriveValueOrOutput;
        }

        public override string ToString()
        {
            string constraintStr = "";
			switch (ConstraintType)
			{
				case RTLogicConstraintType.DriveValueOnly:
					constraintStr = String.Format("Value: {0}", Value);
					break;
				case RTLogicConstraintType.OutputTypeOnly:
					constraintStr = "Output Type: " + EnumStringAttribute.ToString(OutputType);
					break;
				case RTLogicConstraintType.DriveValueOrOutput:
					constraintStr = String.Format("Value: {0} OR Output Type: {1}", Value, EnumStringAttribute.ToString(OutputType));
					break;
				default:
					constraintStr = String.Format("Unknown Constraint type {0}", ConstraintType);
					break;
			}

            // Reads the node's net name directly, with the location text appended after the
            // constraint text.
            return String.Format("{0} ({1}): {2}{3}", Node.DisplayName, Node.RelevantNet.DisplayName, constraintStr, LocationString);
        }
    }
}
