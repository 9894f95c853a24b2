/*
 * Maps one named bus of a runtime component to an ordered list of active pins, one per bit, along
 * with the nets those pins sit on. Bits with no pin number keep a null pin and a display name
 * instead. The constructor resolves each BusPinRef through GetPin, and GetBitRange turns an
 * optional BitRange into a start bit and count checked against PinCount. The UpdateLast* methods
 * keep per-bit records of the pin, logic node or pin list last used for output, read, disable and
 * set-block-read, and return true only when a record changes. DetermineBlocksToUpdate widens a
 * statement's logic blocks to every block reachable downstream, and caches that result once every
 * bus bit is covered.
 */
#region Using directives

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using MELMELIA.Collections;
using MELMELIA.Common.XJInteger;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.XJEase.Runtime.Logic;
using MELMELIA.XJEase.Target;
#endregion

namespace MELMELIA.XJEase.Runtime
{
	public class RuntimeBus : IEnumerable<IActivePin>, IHasKey
	{
		#region IHasKey Members

		public string Key
		{
			// Board name and component reference are joined by a dot, and the bus name follows
			// after a newline, e.g. "B1.U3" then "DATA".
			get { return Component.Board.Name + "." + Component.Reference + "\n" + Name; }
		}

		#endregion

		/// <summary>
		/// Set to true by the public constructor. CanUseJtagPin reads it to decide whether pins on
		/// this bus's own component may be used.
		/// </summary>
		public bool IsUnderTest { get; }

		/// <summary>
		/// Returns null for bits whose BusPinRef had no pin number, so callers must expect null
		/// entries.
		/// </summary>
		public IActivePin this[int index]
		{
			[DebuggerStepThrough]
			get { return m_pins[index]; }
		}

		/// <summary>
		/// Gives a name only for pin-less bits. Bits that resolved to a real pin return null here.
		/// </summary>
		public string GetPinDisplayName(int index)
		{
			return m_pinDisplayName[index];
		}

		public RuntimeBus(string name, RTCircuit circuit, RTComponent component, params BusPinRef[] pins) :
			this(name, circuit, component, true, pins)
		{
		}

		protected RuntimeBus(string name, RTCircuit circuit, RTComponent component, bool isUnderTest, params BusPinRef[] pins)
		{
			Name = name;
			// Component is assigned before the pin loop because GetPin falls back to it when a
			// BusPinRef names no component.
			Component = component;
			PinCount = pins.Length;
			// The width is at least 1, so a zero-pin bus still gets a 1-bit value.
			ReadValue = new IntValue(0, (uint)System.Math.Max(1, pins.Length));
			IsUnderTest = isUnderTest;
			// Entries stay null for pin-less bits.
			Nets = new RTNet[PinCount];

			// Every per-bit state slot starts as null, so the first Update call for a bit reports
			// a change for any non-null pin or node.
			m_lastOutputPins = new IActivePin[PinCount];
			m_lastOutputNodes = new RTLogicBlockNode[PinCount];
			m_lastOutputLogicPins = new List<IActivePin>[PinCount];
			m_lastReadPins = new IActivePin[PinCount];
			m_lastReadLogicPins = new List<IActivePin>[PinCount];
			m_lastDisablePins = new IActivePin[PinCount];
			m_lastDisableLogicPins = new List<IActivePin>[PinCount];
			m_lastSetBlockReadPins = new List<IActivePin>[PinCount];

			m_pins = new List<IActivePin>(PinCount);
			m_pinDisplayName = new List<string>(PinCount);
			for (int i = 0; i < PinCount; ++i)
			{
				// A null pin keeps list positions aligned with bit numbers, and the display name
				// is stored in its place.
				if (string.IsNullOrEmpty(pins[i].PinNum))
				{
					m_pins.Add(null);
					m_pinDisplayName.Add(pins[i].PinDisplayName);
				}
				else
				{
					var pin = GetPin(circuit, pins[i]);
					if (pin.Net == null)
					{
						throw new System.InvalidOperationException("Pin " + pin.DisplayName + " has no net.");
					}
					Nets[i] = pin.Net;
					m_pins.Add(pin);
					m_pinDisplayName.Add(null);
				}
			}
		}

		/// <summary>
		/// With no range the whole bus is covered. Example with PinCount 8 and truncateOnError set:
		/// start 9, count 4 becomes start 7, then the end check clips the count to 1. Without
		/// truncation the same input throws instead. The reversed flag comes straight from
		/// GetRangeValues.
		/// </summary>
		internal void GetBitRange(BitRange? range, out int startBit, out int bitCount, out bool reversed, bool truncateOnError = false)
		{
			startBit = 0;
			bitCount = PinCount;
			reversed = false;
			if (range != null)
			{
				uint start, num;
				reversed = range.Value.GetRangeValues(out start, out num);
				startBit = (int)start;
				bitCount = (int)num;

				if (startBit >= PinCount)
				{
					if (truncateOnError)
					{
						startBit = PinCount - 1;
					}
					else
					{
						// A single-bit range gets the "bus index" wording, while a wider range
						// gets the start-bit wording.
						if (bitCount == 1)
						{
							throw new XJEaseRuntimeException(string.Format("Bus index {0} invalid for bus {1} on device {2}.", startBit, Name, Component.DisplayName));
						}
						throw new XJEaseRuntimeException("Invalid start bit specified for pin/bus " + Name + " on device " + Component.DisplayName + ".");
					}
				}
				if (startBit + bitCount > PinCount)
				{
					if (truncateOnError)
					{
						bitCount = PinCount - startBit;
					}
					else
					{
						throw new XJEaseRuntimeException("Invalid end bit specified for pin/bus " + Name + " on device " + Component.DisplayName + ".");
					}
				}
			}
		}

		/// <summary>
		/// Recording a direct output pin clears that bit's logic-pin list and logic node. A bit's
		/// last output is therefore held either as a pin or as a logic path, not both.
		/// </summary>
		internal bool UpdateLastOutputPin(int bit, IActivePin newPin)
		{
			if (m_lastOutputPins[bit] != newPin)
			{
				m_lastOutputPins[bit] = newPin;
				m_lastOutputLogicPins[bit] = null;
				m_lastOutputNodes[bit] = null;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Changes only the node and leaves the pin and pin-list records for the bit untouched.
		/// </summary>
		internal bool UpdateLastOutputLogicNode(int bit, RTLogicBlockNode newNode)
		{
			if (m_lastOutputNodes[bit] != newNode)
			{
				m_lastOutputNodes[bit] = newNode;
				return true;
			}
			return false;
		}

		/// <summary>
		/// A new logic-pin list replaces the direct pin but keeps any recorded logic node.
		/// </summary>
		internal bool UpdateLastOutputLogicPins(int bit, List<IActivePin> newPins)
		{
			if (PinsListsDifferent(m_lastOutputLogicPins[bit], newPins))
			{
				m_lastOutputLogicPins[bit] = newPins;
				m_lastOutputPins[bit] = null;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Read tracking follows the same rule as output: a direct pin and a logic-pin list exclude
		/// each other per bit.
		/// </summary>
		internal bool UpdateLastReadPin(int bit, IActivePin newPin)
		{
			if (m_lastReadPins[bit] != newPin)
			{
				m_lastReadPins[bit] = newPin;
				m_lastReadLogicPins[bit] = null;
				return true;
			}
			return false;
		}

		internal bool UpdateLastReadLogicPins(int bit, List<IActivePin> newPins)
		{
			if (PinsListsDifferent(m_lastReadLogicPins[bit], newPins))
			{
				m_lastReadLogicPins[bit] = newPins;
				m_lastReadPins[bit] = null;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The disable pin and the disable logic pins are tracked independently, so neither update
		/// clears the other.
		/// </summary>
		internal bool UpdateLastDisablePin(int bit, IActivePin newPin)
		{
			if (m_lastDisablePins[bit] != newPin)
			{
				m_lastDisablePins[bit] = newPin;
				return true;
			}
			return false;
		}

		internal bool UpdateLastDisableLogicPins(int bit, List<IActivePin> newPins)
		{
			if (PinsListsDifferent(m_lastDisableLogicPins[bit], newPins))
			{
				m_lastDisableLogicPins[bit] = newPins;
				return true;
			}
			return false;
		}

		internal bool UpdateLastSetBlockReadPins(int bit, List<IActivePin> newPins)
		{
			if (PinsListsDifferent(m_lastSetBlockReadPins[bit], newPins))
			{
				m_lastSetBlockReadPins[bit] = newPins;
				return true;
			}
			return false;
		}

		/// <summary>
		/// For a bus under test, pins on the bus's own component are refused. Otherwise any pin is
		/// allowed.
		/// </summary>
		internal bool CanUseJtagPin(IActivePin pin)
		{
			return !IsUnderTest || pin.Component != Component;
		}

		internal virtual string GetDisplayText()
		{
			return "bus " + Name + " on device " + Component.DisplayName;
		}

		internal virtual string GetDisplayTextBitFirst(int bitIndex)
		{
			// GetBusPinNum yields "??" for out-of-range or pin-less bits, so the text is built
			// even then.
			string pinNum = GetBusPinNum(bitIndex);
			return string.Format("bit {0} (pin {1}) of bus {2} on device {3}", bitIndex, pinNum, Name, Component.DisplayName);
		}

		internal virtual string GetDisplayTextPinFirst(int bitIndex)
		{
			string pinNum = GetBusPinNum(bitIndex);
			return string.Format("pin {0} (bit {1} of bus {2}) on device {3}", pinNum, bitIndex, Name, Component.DisplayName);
		}

		internal virtual string GetDisplayTextBitAndPinList(ICollection<int> busBits)
		{
			string list = GetBitAndPinList(busBits);
			return list + " of bus " + Name + " on device " + Component.DisplayName;
		}

		internal virtual string GetDisplayTextBitPinAndNetList(ICollection<int> busBits)
		{
            string list = GetLongBitAndPinList(busBits);
            return list + " of bus " + Name + " on device " + Component.DisplayName;
		}

		internal virtual string GetDebugDisplayText(RTCircuit circuit, int bitIndex)
		{
			string pinDisplayName = GetDebugPinDisplayName(circuit, bitIndex);
			return string.Format("{0} ({1}[{2}])", pinDisplayName, Name, bitIndex);
		}

		internal virtual string GetConstraintText(int bit)
		{
			return string.Format("Bus {0}[{1}]", Name, bit);
		}

		protected string GetDebugPinDisplayName(RTCircuit circuit, int bitIndex)
		{
			var busPin = GetBusPin(bitIndex);
			// Falls back to "??" when the circuit has no display pin for this bit.
			return circuit.GetDisplayPin(busPin)?.DisplayName ?? "??";
		}

		private string GetBitAndPinList(ICollection<int> bits)
		{
			// Both words take a plural "s" when there is more than one bit, e.g. "bits '0, 1'
			// (pins '3, 4')".
			return string.Format("bit{0} '{1}' (pin{0} '{2}')", bits.Count > 1 ? "s" : "", GetBitList(bits), GetPinList(bits));
		}

		private string GetLongBitAndPinList(ICollection<int> bits)
		{
			var sb = new System.Text.StringBuilder();
			foreach (int bit in bits)
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}
				// Each bit appears in its own clause with its pin and net, separated by commas.
				sb.AppendFormat("bit '{0}' (pin '{1}' on net '{2}')", bit, GetBusPinNum(bit), GetBusNetName(bit));
			}
			return sb.ToString();
		}

	    /// <summary>
	    /// Returns "??" for pin-less or out-of-range bits, because such bits have no net to read.
	    /// </summary>
	    protected string GetBusNetName(int bit)
        {
            var busPin = GetBusPin(bit);
            if (busPin == null)
            {
                return "??";
            }
            return busPin.Net.DisplayName;
        }

        private static string GetBitList(ICollection<int> bits)
		{
			return bits.StringJoin(", ");
		}

		protected string GetPinList(ICollection<int> bits)
		{
			return bits.Select(b => GetBusPinNum(b)).StringJoin(", ");
		}

		/// <summary>
		/// The pin's own name is appended in parentheses only when its component is a JTAG
		/// component.
		/// </summary>
		internal static string GetPinList(RTCircuit cct, List<IActivePin> pins)
		{
			return pins.Select(p => $"{cct.GetDisplayPin(p).DisplayName}{(p.Component.IsJtagComponent ? " (" + p.Name + ")" : "")}").StringJoin(", ");
		}

		internal string GetBusPinNum(int bitIndex)
		{
			var pin = GetBusPin(bitIndex);
			if (pin == null)
			{
				return "??";
			}
			// A pin on another component is qualified with that component's reference, e.g.
			// "U5.12".
			return pin.Component == Component ? pin.PinNum : pin.Component.Reference + "." + pin.PinNum;
		}

		protected IActivePin GetBusPin(int bitIndex)
		{
			if (bitIndex >= 0 && bitIndex < m_pins.Count)
			{
				return m_pins[bitIndex];
			}
			return null;
		}

		/// <summary>
		/// Order is ignored. The lists count as the same when the old list is at least as long and
		/// contains every new pin. Example: old {A,B,C} and new {B,A} gives false. newPins.Count is
		/// read, so newPins must be non-null.
		/// </summary>
		private static bool PinsListsDifferent(List<IActivePin> oldPins, List<IActivePin> newPins)
		{
			if (oldPins == null || oldPins.Count < newPins.Count)
			{
				return true;
			}
			for (int i = 0; i < newPins.Count; ++i)
			{
				if (!oldPins.Contains(newPins[i]))
				{
					return true;
				}
			}
			return false;
		}

		private IActivePin GetPin(RTCircuit circuit, BusPinRef pinRef)
		{
			RTComponent component;
			if (pinRef.ComponentRef == null)
			{
				// No component specified, so take this bus's component.
				component = Component;
			}
			else
			{
				component = circuit.GetComponent(pinRef.BoardName, pinRef.ComponentRef);
			}
			return component.Pins[pinRef.PinNum];
		}

	    // Find the blocks whose update could possibly be affected by this control pin.
	    // This is done by taking the control pin net as a starting point and iterating to find all the logic
	    // blocks whose inputs are driven by the outputs of blocks so far found.
	    // e.g. if the control pin net drives the input of block A whose output drives the input of block B.
	    // and that in turn drives the input of block C, then the results would be A, B, C.
	    // Assume that the RelevantNets of all nodes are unknown or unreliable due to unknown or indeterminate pin driver
	    // states for an earlier param. (i.e. the m_stuckNode flags cannot be used).
	    // Assume that the Logic Blocks list for each node may be outdated (i.e. may have been obtained from an
	    // earlier version of the design).
	    private Dictionary<RTLogicBlock, BlockUpdateType> FindLinkedBlocks(Dictionary<RTLogicBlock, BlockUpdateType> blocks)
		{
			// Works as a fixed-point search. Each pass follows every node net of the blocks found
			// so far, and the loop stops after a pass adds nothing. Power and ground nets are not
			// followed. The input dictionary is copied, so the caller's dictionary is left
			// unchanged.
			var newBlocks = new Dictionary<RTLogicBlock, BlockUpdateType>(blocks);
			bool more = true;
			while (more)
			{
				// The keys are copied into a list because newBlocks grows inside the loop, and
				// enumerating Keys directly while adding would throw.
				var oldBlocks = new List<RTLogicBlock>(newBlocks.Keys);
				more = false;
				foreach (var block in oldBlocks)
				{
					foreach (var node in block.Nodes)
					{
						var net = node.RelevantNet;
						if (net.IsPowerGround)
						{
							continue;
						}
						foreach (var otherBlock in net.LogicBlocks)
						{
							if (!newBlocks.ContainsKey(otherBlock))
							{
								more = true;
								// A newly reached block takes the Bits of the block it was reached
								// through, with false as the second argument. When several blocks
								// reach the same one, the first one found sets its Bits.
								newBlocks.Add(otherBlock, new BlockUpdateType(newBlocks[block].Bits, false));
							}
						}
					}
				}
			}

			return newBlocks;
		}

	    /// <summary>
	    /// Once a result is cached, every later call returns that same dictionary whatever stmtInfo
	    /// is passed.
	    /// </summary>
	    internal Dictionary<RTLogicBlock, BlockUpdateType> DetermineBlocksToUpdate(CachedSetStmtLineInfo stmtInfo)
	    {
	        if (m_linkedBlocksToUpdate != null)
	        {
	            return m_linkedBlocksToUpdate;
	        }
	        // Marks each bus bit touched by a direction-pin or pin update. The array is sized from
	        // stmtInfo.Bus.PinCount.
	        var pinPresent = new bool[stmtInfo.Bus.PinCount];
	        foreach (var dirPin in stmtInfo.DirPinsToUpdate)
	        {
	            pinPresent[dirPin.BusBit] = true;
	        }
	        foreach (var pin in stmtInfo.PinsToUpdate)
	        {
	            pinPresent[pin.BusBit] = true;
	        }
	        // IndexOf finding no false means every bit is covered.
	        if (System.Array.IndexOf(pinPresent, false) == -1)
	        {
	            // Cachable - only blocks with a driven output are to be updated.
	            m_linkedBlocksToUpdate = FindLinkedBlocks(stmtInfo.BlocksToUpdate);
	            return m_linkedBlocksToUpdate;
	        }
            // Not cachable for outputs so defer to the original generic path calling FindLinkedBlocks each time.
            return FindLinkedBlocks(stmtInfo.BlocksToUpdate);
        }

		public override string ToString()
		{
			return Component.DisplayName + ":" + Name;
		}

		#region IEnumerable<IActivePin> Members

		/// <summary>
		/// Yields pins in bit order, including the null entries for pin-less bits.
		/// </summary>
		public IEnumerator<IActivePin> GetEnumerator()
		{
			return m_pins.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		public readonly RTComponent Component;
		public readonly string Name;
		public readonly int PinCount;
		// Current value.
		public IntValue ReadValue;
		// Nets the bus is connected to.
		public readonly RTNet[] Nets;

		protected readonly List<IActivePin> m_pins;
		private readonly List<string> m_pinDisplayName;
		/// <summary>
		/// Stays null until DetermineBlocksToUpdate sees a statement that covers every bit.
		/// </summary>
		private Dictionary<RTLogicBlock, BlockUpdateType> m_linkedBlocksToUpdate;

		#region State-handling fields

		/// <summary>
		/// Each array below has one slot per bus bit, indexed by bit number.
		/// </summary>
		private readonly IActivePin[] m_lastOutputPins;
		private readonly RTLogicBlockNode[] m_lastOutputNodes;
		private readonly List<IActivePin>[] m_lastOutputLogicPins;
		private readonly IActivePin[] m_lastReadPins;
		private readonly List<IActivePin>[] m_lastReadLogicPins;
		private readonly IActivePin[] m_lastDisablePins;
		private readonly List<IActivePin>[] m_lastDisableLogicPins;
		private readonly List<IActivePin>[] m_lastSetBlockReadPins;

		#endregion

		public bool WarningGiven;
	}
}
