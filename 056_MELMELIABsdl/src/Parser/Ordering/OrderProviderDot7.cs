/*
 * Ordering rules for files using the 1149.7 package. They allow attributes that are not 1149.6,
 * not flagged ExcludeFromDot7, and not tagged 1990 or 2013. IdcodeRegisterDot7 and
 * UsercodeRegister may appear in either order, through two shortcuts checked before the base
 * sequence check.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Reflection;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal class OrderProviderDot7 : OrderProviderBase
	{
		public const string GeneralSpecRef = "1149.1-2001 B.8.1.1";

		public OrderProviderDot7()
			: base(GeneralSpecRef, GetValidAttributes())
		{
		}

		private static IEnumerable<AttributeOrder> GetValidAttributes()
		{
			bool IsSupportedSpec(AttributeOrder attr)
			{
				AttrOrderDescriptionAttribute details = attr.GetDetails();
				return !details.IsDot6 && !details.ExcludeFromDot7 &&
					(details.Spec != SpecVersion.Std_1149_1_1990 && details.Spec != SpecVersion.Std_1149_1_2013);
			}

			return EnumExtensions.GetValues<AttributeOrder>().Where(IsSupportedSpec);
		}

		private bool m_seenIdcodeRegister = false;

		protected override bool IsValidCore(AttributeOrder prevAttr, AttributeOrder nextAttr)
		{
			if (prevAttr == AttributeOrder.UsercodeRegister && nextAttr == AttributeOrder.IdcodeRegisterDot7 && !m_seenIdcodeRegister)
			{
				return true;
			}

			// UsercodeRegister is accepted wherever IdcodeRegisterDot7 would be, so it may come
			// first.
			if (nextAttr == AttributeOrder.UsercodeRegister && base.IsValidCore(prevAttr, AttributeOrder.IdcodeRegisterDot7))
			{
				return true;
			}

			if (nextAttr == AttributeOrder.IdcodeRegisterDot7)
			{
				m_seenIdcodeRegister = true;
			}

			return base.IsValidCore(prevAttr, nextAttr);
		}
	}
}
