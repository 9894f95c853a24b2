/*
 * Ordering rules for 1149.1-2001 files: every attribute whose details mark it as 2001 is allowed,
 * in the order EnumExtensions.GetValues yields them, and errors cite GeneralSpecRef.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Reflection;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal class OrderProvider2001 : OrderProviderDot1
	{
		public const string GeneralSpecRef = "1149.1-2001 B.8.1.1";

		public OrderProvider2001()
			: base(GeneralSpecRef, GetValidAttributes())
		{
		}

		private static IEnumerable<AttributeOrder> GetValidAttributes()
		{
			bool IsSupportedSpec(AttributeOrder attr) => attr.GetDetails().Is2001;

			return EnumExtensions.GetValues<AttributeOrder>().Where(IsSupportedSpec);
		}
	}
}
