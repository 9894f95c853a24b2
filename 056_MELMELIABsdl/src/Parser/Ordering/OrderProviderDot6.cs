/*
 * Combines an 1149.6 provider with an underlying 1149.1 provider, so that 1149.6 attributes can
 * appear as a block where a BSDL extension is allowed. Support, missing attributes and spec
 * references come from whichever provider owns the attribute. IsValid runs a state machine on the
 * previous attribute. It stays in Start until the underlying rules would allow an extension, then
 * moves to AcceptExtensions. It enters InDot6 once an 1149.6 attribute precedes, and PostDot6
 * after leaving that block. Each state chooses which provider judges the next attribute.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Reflection;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal class OrderProviderDot6 : IOrderProvider
	{
		public const string GeneralSpecRef = "1149.6-2003 7.4.1.3";

		private class Dot6AttributeOrderProvider : OrderProviderBase
		{
			public Dot6AttributeOrderProvider() : base(GeneralSpecRef, GetValidAttributes())
			{
			}

			private static IEnumerable<AttributeOrder> GetValidAttributes()
			{
				return EnumExtensions.GetValues<AttributeOrder>().Where(a => a.GetDetails().Spec == SpecVersion.Std_1149_6_2003);
			}
		}

		private enum State
		{
			Start,
			AcceptExtensions,
			InDot6,
			PostDot6
		}
		private State m_state;

		public bool IsSupported(AttributeOrder attr) => m_underlyingProvider.IsSupported(attr) || m_dot6Provider.IsSupported(attr);

		public IEnumerable<AttributeOrder> MissingRequiredAttributes => m_underlyingProvider.MissingRequiredAttributes.Concat(m_dot6Provider.MissingRequiredAttributes);

		public OrderProviderDot6(IOrderProvider underlying)
		{
			m_underlyingProvider = underlying;
		}

		public string GetSpecRef(AttributeOrder attr)
		{
			return attr.GetDetails().IsDot6 ? m_dot6Provider.GetSpecRef(attr) : m_underlyingProvider.GetSpecRef(attr);
		}

		public bool IsValid(AttributeOrder prevAttr, AttributeOrder nextAttr)
		{
			bool dot6 = prevAttr.GetDetails().IsDot6;

			if (m_state == State.Start)
			{
				if (m_underlyingProvider.IsValid(prevAttr, AttributeOrder.BsdlExtension))
				{
					m_state = State.AcceptExtensions;
				}
			}
			else if(m_state == State.AcceptExtensions && dot6)
			{
				m_state = State.InDot6;
			}
			else if (m_state == State.AcceptExtensions && !m_underlyingProvider.IsValid(prevAttr, AttributeOrder.BsdlExtension))
			{
				m_state = State.PostDot6;
			}
			else if (m_state == State.InDot6 && !dot6)
			{
				m_state = State.PostDot6;
			}

			switch (m_state)
			{
			case State.Start:
			case State.PostDot6:
				if (nextAttr.GetDetails().IsDot6)
				{
					// The 1149.6 provider's answer is ignored here; the call only marks the
					// attribute as seen in that provider.
					m_dot6Provider.IsValid(prevAttr, nextAttr);
				}
				return m_underlyingProvider.IsValid(prevAttr, nextAttr);
			case State.AcceptExtensions:
				return m_dot6Provider.IsValid(AttributeOrder.Start, nextAttr) || m_underlyingProvider.IsValid(prevAttr, nextAttr);
			case State.InDot6:
				// Inside the block, a non-1149.6 attribute is judged as if it followed a
				// BsdlExtension.
				return m_dot6Provider.IsValid(prevAttr, nextAttr) || m_underlyingProvider.IsValid(AttributeOrder.BsdlExtension, nextAttr);
			}
			return false;
		}

		private readonly IOrderProvider m_underlyingProvider;
		private readonly IOrderProvider m_dot6Provider = new Dot6AttributeOrderProvider();
	}
}
