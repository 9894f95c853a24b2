/*
 * Ordering rules for 1149.1-1990 files: only attributes tagged with that version are allowed, in
 * the order EnumExtensions.GetValues yields them, and errors cite the 2001 reference.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Reflection;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal class OrderProvider1990 : OrderProviderDot1
	{
		public OrderProvider1990()
			: base("1149.1-2001 B.8.1.1", GetValidAttributes())
		{
		}

		private static IEnumerable<AttributeOrder> GetValidAttributes()
		{
			return EnumExtensions.GetValues<AttributeOrder>()
				.Where(a => a.GetDetails().Spec == SpecVersion.Std_1149_1_1990);
		}
	}
}
