/*
 * An entry of a module that can be linked to one logical connection; the Connection setter keeps
 * that connection's own list of entries in step.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules
{
	public class ModuleEntry : BaseEntry
	{
		private LogicalConnection connection;

		public ModuleEntry(int id)
			: base(id)
		{
		}

		public override LogicalObjectKind Kind => LogicalObjectKind.ModuleEntry;

		public bool IsSystem { get; set; }

		public Module Module=> (Module) Owner;

		public LogicalConnection Connection
		{
			get { return connection; }
			set
			{
				if (connection == value)
					return;
				// The entry detaches from the old connection and clears the field before
				// attaching, so if AddModuleEntry throws, the entry points at no connection rather
				// than at the one it just left.
				connection?.RemoveModuleEntry(this);
				connection = null;
				value?.AddModuleEntry(this);
				connection = value;
			}
		}

		#region BaseEntry Overrides

		public override LogicalConnection GetConnection() => Connection;

		#endregion

		#region BaseLogicalObject Overrides

		public override void Assign(BaseLogicalObject source, Func<int> getId)
		{
			base.Assign(source, getId);
			ModuleEntry src = (ModuleEntry) source;
			IsSystem = src.IsSystem;
		}

		protected override BaseLogicalObject CreateClone(int id) => new ModuleEntry(id);

		#endregion
	}
}
