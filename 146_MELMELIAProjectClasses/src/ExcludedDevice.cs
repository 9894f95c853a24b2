/*
 * Marks a device as excluded: when it resolves, it claims a blank netlist component as excluded or
 * detaches from one that already has another type. It also takes part in the visitor pattern and
 * compares by reference, board name and note.
 */
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.Errors;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
	public class ExcludedDevice : Device
	{
		public ExcludedDevice(string reference)
			: base(reference, NetClasses.NCCompType.CTYPE_EXCLUDED) { }

		public new ExcludedDevice Clone()
		{
			return new ExcludedDevice(this.Reference)
			{
				Note = this.Note,
				NoWarn = this.NoWarn,
				Board = this.Board,
				Location = this.Location
			};
		}

		/// <summary>
		/// Only runs when unresolved. After the base resolve succeeds, it claims an unspecified
		/// component by setting its type to excluded; a component already typed otherwise is
		/// detached instead. The returned value is whatever Resolved reads after that.
		/// </summary>
		protected override bool ResolveDeviceAndCheck()
		{
			if (!this.Resolved)
			{
				base.ResolveDeviceAndCheck();

				if (this.Resolved)
				{
					if (this.NCComponent.ComponentType == NetClasses.NCCompType.CTYPE_UNSPECIFIED)
						this.NCComponent.ComponentType = NetClasses.NCCompType.CTYPE_EXCLUDED;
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
			return this.DeepEquals(device as ExcludedDevice);
		}

		/// <summary>
		/// Board names are compared with null-propagation, so two devices with no board match;
		/// NoWarn and Location are not compared.
		/// </summary>
		public bool DeepEquals(ExcludedDevice other)
		{
			if (other == null)
				return false;
			if (this.Reference != other.Reference)
				return false;
			if (this.Board?.Name != other.Board?.Name)
				return false;
			if (this.Note != other.Note)
				return false;
			return true;
		}
	}
}
