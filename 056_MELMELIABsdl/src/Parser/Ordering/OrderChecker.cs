/*
 * Checks attribute order as the parser reports attributes one at a time. The rules come from an
 * IOrderProvider, and its answers become line-numbered warnings, plus errors for required
 * attributes still missing when Finish arrives. LastAttr carries the previous supported attribute
 * between calls.
 */
using System.Linq;
using MELMELIA.Bsdl;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal class OrderChecker : IOrderChecker
	{
		private readonly IOrderProvider m_provider;

		protected ErrorCollection Errors { get; }
		protected AttributeOrder LastAttr { get; set; } = AttributeOrder.Start;

		protected bool Dot6 { get; init; }

		public OrderChecker(ErrorCollection errors, IOrderProvider provider)
		{
			Errors = errors;
			m_provider = provider;
		}

		public void Check(AttributeOrder attr, int lineNo)
		{
			AttrOrderDescriptionAttribute details = attr.GetDetails();

			if (attr == AttributeOrder.Finish)
			{
				CheckMissingAttributes();
				return;
			}

			// Unsupported attributes return early without updating LastAttr, so the next attribute
			// is still ordered against the one before them.
			if (!m_provider.IsSupported(attr))
			{
				if (details.IsDot6)
				{
					Errors.AddWarning(lineNo,
						$"The {details.Description} is not valid unless the 1149.6-2003 package has been included.",
						"1149.6-2003");
				}
				else if (details.IsDot7)
				{
					Errors.AddWarning(lineNo,
						$"The {details.Description} is not valid unless the 1149.7-2009 package has been included.",
						"1149.7-2009");
				}
				else
				{
					Errors.AddWarning(lineNo,
						$"The {details.Description} is not valid in this file.",
						m_provider.GetSpecRef(attr));
				}
				return;
			}

			if (!m_provider.IsValid(LastAttr, attr))
			{
				// A repeated single-use attribute fails IsValid and is reported as a duplicate,
				// not as out of order.
				if (LastAttr == attr)
				{
					Errors.AddWarning(lineNo, $"The {details.Description} is present twice.", m_provider.GetSpecRef(attr));
				}
				else
				{
					Errors.AddWarning(lineNo, $"{(details.MultipleAllowed ? "A" : "The")} {details.Description} is included out of order.", m_provider.GetSpecRef(attr));
				}
			}

			LastAttr = attr;
		}

		private void CheckMissingAttributes()
		{
			// Sorting by enum value gives the missing-attribute errors a stable order.
			foreach (AttributeOrder attr in m_provider.MissingRequiredAttributes.OrderBy(x => x))
			{
				Errors.AddError(
					$"The {attr.Description()} is missing.",
					m_provider.GetSpecRef(attr));
			}
		}
	}
}
