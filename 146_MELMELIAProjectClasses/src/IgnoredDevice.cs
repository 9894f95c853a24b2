/*
 * Marks a device as ignored: when it resolves, it claims an untyped netlist component as ignored
 * or detaches from a component that already has another type. It takes part in the visitor
 * pattern, and its equality and hashing rest on the base device's key and type.
 */
using System;

using MELMELIA.ProjectClasses.Logic;
using MELMELIA.Errors;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
	public class IgnoredDevice : Device, IDeepEquatable<IgnoredDevice>
	{
		public IgnoredDevice(string reference)
			: base(reference, NetClasses.NCCompType.CTYPE_IGNORE) { }

		public new IgnoredDevice Clone()
		{
			return new IgnoredDevice(this.Reference)
			{
				Note = this.Note,
				NoWarn = this.NoWarn,
				Location = this.Location,
				Board = this.Board
			};
		}

		/// <summary>
		/// Only acts when unresolved. After a successful base resolve, a component still
		/// unspecified is given the ignore type; any other type makes the device detach, and
		/// Resolved is read afterwards.
		/// </summary>
		protected override bool ResolveDeviceAndCheck()
		{
			if (!this.Resolved)
			{
				base.ResolveDeviceAndCheck();

				if (this.Resolved)
				{
					if (this.NCComponent.ComponentType == NetClasses.NCCompType.CTYPE_UNSPECIFIED)
						this.NCComponent.ComponentType = NetClasses.NCCompType.CTYPE_IGNORE;
					else
						this.Detach();
				}
			}

			return this.Resolved;
		}

		public override void Visit(IDeviceVisitor visitor)
		{
			visitor.Visit(this);
		}

		public override bool DeepEquals(Device device)
		{
			return this.DeepEquals(device as IgnoredDevice);
		}

		/// <summary>
		/// A null or differently typed device (because of the as-cast above) compares unequal;
		/// otherwise base device equality decides.
		/// </summary>
		public bool DeepEquals(IgnoredDevice device)
		{
			if (device == null)
				return false;
			return base.Equals(device);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(this.Key, this.Type);
		}
	}
}
