/*
 * Models a device the user marks as not fitted: resolving succeeds only for a component with no
 * type yet, which is then typed UnFitted. A component that already has another type is detached
 * instead.
 */
using System;

using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses {
	/// <summary>
	/// A device in a project that the user has explicitly marked as 'unfitted'
	/// </summary>
	public class UnfittedDevice: Device, IDeepEquatable<UnfittedDevice> {
		public UnfittedDevice(string reference): base(reference, NCCompType.UnFitted) { }

		new public UnfittedDevice Clone() {
			var clone = new UnfittedDevice(Reference) {
				Note = Note,
				NoWarn = NoWarn,
				Location = Location,
				Board = Board,
			};

			return clone;
		}


		protected override bool ResolveDeviceAndCheck() {
			// A resolved device is not re-checked.
			if (Resolved) { return true; }

			base.ResolveDeviceAndCheck();
			if (Resolved) {
				// Only an untyped component may be marked unfitted; otherwise the device detaches
				// and the result is whatever Resolved is after that.
				if (NCComponent.ComponentType == NCCompType.Unknown) {
					NCComponent.ComponentType = NCCompType.UnFitted;
				} else {
					Detach();
				}
			}

			return Resolved;
		}

		public override void Visit(IDeviceVisitor visitor) {
			visitor.Visit(this);
		}

		public override bool DeepEquals(Device device) {
			return DeepEquals(device as UnfittedDevice);
		}

		public bool DeepEquals(UnfittedDevice other) {
			// Compares reference, board name and note only; NoWarn and Location are ignored.
			if (other == null) { return false; }
			if (Reference != other.Reference) { return false; }
			if (Board?.Name != other.Board?.Name) { return false; }
			if (Note != other.Note) { return false; }
			return true;
		}

		public override int GetHashCode() {
			// Null board names and notes hash as empty strings, in line with DeepEquals.
			return HashCode.Combine(
				Reference,
				Board?.Name ?? "",
				Note ?? ""
			);
		}
	}
}
