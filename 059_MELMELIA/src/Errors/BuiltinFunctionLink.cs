using System;

namespace MELMELIA.Errors
{
	/// <summary>
	/// A built-in XJEase function to be used in an Error or Warning: shown as its name, opening the
	/// function's description.
	/// </summary>
	public class BuiltinFunctionLink : LinkableItemBase
	{
		public BuiltinFunctionLink(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public override string ToString(string format, IFormatProvider formatProvider) => Name;

		public override bool Equals(LinkableItemBase other) => other is BuiltinFunctionLink link && link.Name == Name;

		public override int GetHashCode() => (Name ?? "").GetHashCode();
	}
}
