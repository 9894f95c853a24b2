/*
 * Shared ordering engine: the allowed attributes, with Start in front, form one sequence. A
 * transition is valid when the next attribute appears later than the previous one without skipping
 * a required attribute. IsValid also removes the next attribute from the missing-required set,
 * which subclasses can do directly through MarkSeen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal abstract class OrderProviderBase : IOrderProvider
	{
		private readonly List<AttributeOrder> m_attrOrder;
		private readonly string m_specRef;
		private readonly HashSet<AttributeOrder> m_missingAttrs;

		public bool IsSupported(AttributeOrder attr)
		{
			return m_attrOrder.Contains(attr);
		}

		public IEnumerable<AttributeOrder> MissingRequiredAttributes => m_missingAttrs;

		protected OrderProviderBase(string specRef, IEnumerable<AttributeOrder> attrOrder)
		{
			m_attrOrder = attrOrder.Prepend(AttributeOrder.Start).ToList();
			m_specRef = specRef;
			m_missingAttrs = new HashSet<AttributeOrder>(attrOrder.Where(a => a.GetDetails().Required));
		}

		public string GetSpecRef(AttributeOrder attr)
		{
			return m_specRef;
		}

		public bool IsValid(AttributeOrder prevAttr, AttributeOrder nextAttr)
		{
			MarkSeen(nextAttr);
			return IsValidCore(prevAttr, nextAttr);
		}

		protected virtual bool IsValidCore(AttributeOrder prevAttr, AttributeOrder nextAttr)
		{
			int prevAttrIndex = m_attrOrder.IndexOf(prevAttr);
			if (prevAttrIndex < 0)
			{
				return false;
			}

			if (prevAttr.GetDetails().MultipleAllowed && prevAttr == nextAttr)
			{
				return true;
			}

			// Example: for the sequence Start, A, B (optional), C (required), D, the attributes B
			// or C may follow A, but D may not, because the scan stops at C.
			for (int i = prevAttrIndex + 1; i < m_attrOrder.Count; ++i)
			{
				if (nextAttr == m_attrOrder[i])
				{
					return true;
				}
				if (m_attrOrder[i].GetDetails().Required)
				{
					break;
				}
			}

			return false;
		}

		protected void MarkSeen(AttributeOrder nextAttr)
		{
			m_missingAttrs.Remove(nextAttr);
		}
	}
}
