/*
 * Ordering rules for 1149.1-2013 files, allowing 2001 attributes plus those tagged 2013. The first
 * boundary attribute picks one of two register styles, and the other style's pair is then marked
 * seen so it is not reported missing. Ordering checks map between the two pairs, so either style
 * fills the same slot in the sequence.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Reflection;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal class OrderProvider2013 : OrderProviderDot1
	{
		public const string GeneralSpecRef = "1149.1-2013 B.8.1.1";

		private enum State
		{
			Start,
			Boundary2001,
			Boundary2013
		}

		private State m_state = State.Start;
	
		public OrderProvider2013()
			: base(GeneralSpecRef, GetValidAttributes())
		{
		}

		private static IEnumerable<AttributeOrder> GetValidAttributes()
		{
			bool IsSupportedSpec(AttributeOrder attr)
			{
				AttrOrderDescriptionAttribute details = attr.GetDetails();
				return details.Is2001 || details.Spec == SpecVersion.Std_1149_1_2013;
			}

			return EnumExtensions.GetValues<AttributeOrder>().Where(IsSupportedSpec);
		}

		protected override bool IsValidCore(AttributeOrder prevAttr, AttributeOrder nextAttr)
		{
			if (m_state == State.Start)
			{
				if (nextAttr == AttributeOrder.BoundaryLength ||
					nextAttr == AttributeOrder.BoundaryRegister)
				{
					m_state = State.Boundary2001;
					MarkSeen(AttributeOrder.AssembledBoundaryLength);
					MarkSeen(AttributeOrder.BoundarySegment);
				}
				else if (nextAttr == AttributeOrder.AssembledBoundaryLength ||
						nextAttr == AttributeOrder.BoundarySegment)
				{
					m_state = State.Boundary2013;
					MarkSeen(AttributeOrder.BoundaryLength);
					MarkSeen(AttributeOrder.BoundaryRegister);
				}
			}

			if (m_state == State.Boundary2013 &&
				nextAttr == AttributeOrder.AssembledBoundaryLength)
			{
				// AssembledBoundaryLength is checked as if it were BoundaryLength, taking that
				// attribute's place in the order.
				return base.IsValidCore(prevAttr, AttributeOrder.BoundaryLength);
			}

			if (m_state == State.Boundary2001 &&
				prevAttr == AttributeOrder.BoundaryRegister)
			{
				// After BoundaryRegister, the next attribute is checked as if BoundarySegment came
				// before it, so it may follow where the segmented pair would end.
				return base.IsValidCore(AttributeOrder.BoundarySegment, nextAttr);
			}

			return base.IsValidCore(prevAttr, nextAttr);
		}
	}
}
