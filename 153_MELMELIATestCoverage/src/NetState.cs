/*
 * Holds one net with a three-way logic state (not driven, driven low or driven high), together
 * with value equality and a test for conflict with a pin value.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.TestCoverage {
	internal class NetState : IEquatable<NetState> {
		public readonly NetClasses.NCNetBase Net;
		public readonly bool LogicIsDriven;
		public readonly bool ValueToDrive;

		/// <summary>
		/// We need to distinguish between 'Unknown' and 'False Logic Value'.  Therefore we need to
		/// introduce 'LogicIsDriven to flag that the logic state is not unknown.
		/// </summary>
		public NetState(NetClasses.NCNetBase net, bool logicIsDriven, bool valueToDrive) {
			Net = net;
			LogicIsDriven = logicIsDriven;
			ValueToDrive = valueToDrive;
		}

		/// <summary>
		/// IsActiveInput decides whether the value counts as driven. ValueToDrive is set only in
		/// that case and otherwise stays false, and only LogicOne makes it true.
		/// </summary>
		public NetState(NetClasses.NCNetBase net, TTPinVal value) {
			Net = net;
			LogicIsDriven = value.IsActiveInput();
			if (LogicIsDriven) {
				ValueToDrive = value == TTPinVal.LogicOne;
			}
		}

		/// <summary>
		/// Looks only at ValueToDrive: driving high conflicts with LogicZero and driving low
		/// conflicts with LogicOne; any other TTPinVal never conflicts.
		/// </summary>
		public bool ConflictsWith(TTPinVal value) {
			return (ValueToDrive && value == TTPinVal.LogicZero) || (!ValueToDrive && value == TTPinVal.LogicOne);
		}

		public bool Equals(NetState other) {
			if (other == null) {
				return false;
			}
			// Nets compare by reference, so states on two distinct net objects are never equal,
			// even if all other fields match.
			return ReferenceEquals(Net, other.Net) && ValueToDrive == other.ValueToDrive && LogicIsDriven == other.LogicIsDriven;
		}

		public override bool Equals(object obj) {
			return Equals(obj as NetState);
		}

		public override int GetHashCode() {
			return HashCode.Combine(Net, LogicIsDriven, ValueToDrive);
		}

		public override string ToString () {
			var val = LogicIsDriven ? ValueToDrive ? "Hi" : "Lo" : "False";
			return Net.Name + ": Driven: " + val;
		}
	}
}
