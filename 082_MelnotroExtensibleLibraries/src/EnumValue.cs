/*
 * One selectable value of an enum-style property: the raw value, its localized labels and its
 * default sort position.
 */
namespace Melnotro.ExtensibleLibraries
{
	using Melnotro.Infrastructure.Globalization;

	public class EnumValue : IEnumValue
	{
		public object Value { get; set; }

		public LString DisplayName { get; set; }

		public LString Description { get; set; }

		public int DefaultOrdering { get; set; }
	}
}
