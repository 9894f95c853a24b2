/*
 * A named string value stored as a logical object. Assign copies Name and Value without calling
 * base.Assign, and CreateClone yields a Parameter whose Name and Value stay null until Assign
 * fills them.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Masters;
using Melnotro.Designer.SystemDesign.ResourceCatalogs;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation
{
	public class Parameter : BaseLogicalObject
	{
		String name;

		public Parameter(int id)
			: base(id)
		{
		}

		public Parameter(int id, string name, string value)
			: base(id)
		{
			Name = name;
			Value = value;
		}

		public override LogicalObjectKind Kind
		{
			get { return LogicalObjectKind.Parameter; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Value { get; set; }

		#region BaseLogicalObject Overrides

		public override void Assign(BaseLogicalObject source, Func<Int32> getId)
		{
			// Throws InvalidCastException when source is not a Parameter; getId is not used.
			Parameter pSource = (Parameter) source;
			Name = pSource.Name;
			Value = pSource.Value;
		}

		protected override BaseLogicalObject CreateClone(int id)
		{
			return new Parameter(id);
		}

		#endregion
	}
}
