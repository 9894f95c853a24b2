/*
 * Adds one exception to the base rules for 1149.1 providers: IdcodeRegister may directly follow
 * UsercodeRegister while m_seenIdcodeRegister is false.
 */
using System.Collections.Generic;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal abstract class OrderProviderDot1 : OrderProviderBase
	{
		private bool m_seenIdcodeRegister = false;

		protected OrderProviderDot1(string specRef, IEnumerable<AttributeOrder> attrOrder)
			: base(specRef, attrOrder)
		{
		}

		protected override bool IsValidCore(AttributeOrder prevAttr, AttributeOrder nextAttr)
		{
			if (prevAttr == AttributeOrder.UsercodeRegister && nextAttr == AttributeOrder.IdcodeRegister && !m_seenIdcodeRegister)
			{
				return true;
			}

			// Any IdcodeRegister that reaches this point turns the shortcut off for later calls.
			if (nextAttr == AttributeOrder.IdcodeRegister)
			{
				m_seenIdcodeRegister = true;
			}

			return base.IsValidCore(prevAttr, nextAttr);
		}
	}
}
