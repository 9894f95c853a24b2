/*
 * Represents a register assembled from a list of members, with minimum and maximum lengths that
 * are the sums of its members' lengths. A template built from a RegisterAssembly keeps its line
 * number and is turned into named instances by Instantiate.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Collections;

namespace MELMELIA.Bsdl.Registers
{
	internal class AssembledRegister : InstanceBase
	{
		public string Name { get; }
		public TdrType Type { get; }
		public IReadOnlyList<IAssemblyMember> Members { get; internal set; } = new IAssemblyMember[0];

		public IEnumerable<IAssemblyMember> AllMembers { get { return this.EnumerateAllMembers(); } }
		public IEnumerable<InstanceBase> AllInstances { get { return AllMembers.OfType<InstanceBase>(); } }

		/// <summary>
		/// Example: members with minimum lengths 2 and 3 give 5; an empty Members list gives 0.
		/// </summary>
		public override uint MinLength { get { return Members.Sum(m => m.MinLength); } }
		public override uint MaxLength { get { return Members.Sum(m => m.MaxLength); } }

		private AssembledRegister(string name, TdrType type, RegisterElement.Instance instance, string instanceName) : base(instance, instanceName)
		{
			Name = name;
			Type = type;
		}

		public AssembledRegister(RegisterAssembly assembly) : this(assembly.Name, assembly.Type, null, "")
		{
			LineNo = assembly.LineNo;
		}

		public AssembledRegister Instantiate(RegisterElement.Instance instance, string instanceName)
		{
			// ToList gives the instance its own list, but it holds the same member objects as the
			// template.
			return new AssembledRegister(Name, Type, instance, instanceName) { Members = Members.ToList() };
		}

		public override string ToString()
		{
			return ($"{(InstanceName == null ? Name : InstanceName + "->" + Name)} [{Members.StringJoin(", ")}]");
		}
	}
}
