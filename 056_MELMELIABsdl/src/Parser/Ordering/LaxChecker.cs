/*
 * Checks only which BSDL attributes are present, not their order. Each call to Check records the
 * attribute it is given, and a final call with Finish reports every required attribute that was
 * never recorded. Under a 2013-or-later spec it also tracks which boundary-register style came
 * first, reports any mix of the standard and segmented attributes, and picks which pair is
 * required at the end. Spec and Dot7 should be set before Finish is passed, because they decide
 * the required list and the spec references.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal class LaxChecker : IOrderChecker
	{
		private readonly ErrorCollection m_errors;
		// Characteristic attributes used to distinguish between 1149.1-2001 and 1149.1-2013 boundary registers:
		private enum State2013
		{
			Unknown,
			StandardBoundaryRegister,
			SegmentedBoundaryRegister,
		}
		/// <summary>
		/// The first boundary attribute seen under a 2013-or-later spec sets this, and nothing
		/// resets it; later attributes of the other style are reported as errors.
		/// </summary>
		private State2013 m_state2013 = State2013.Unknown;

		public bool Dot6 { get; set; }
		public bool Dot7 { get; set; }

		private readonly HashSet<AttributeOrder> m_seenAttrs = new HashSet<AttributeOrder>();

		public SpecVersion Spec { get; set; } = SpecVersion.Std_1149_1_2001;

		public LaxChecker(ErrorCollection errors)
		{
			m_errors = errors;
		}

		public void Check(AttributeOrder item, int lineNo)
		{
			// Under older specs the state stays Unknown, so GetRequiredAttributes asks for
			// BoundaryLength and BoundaryRegister.
			if (Spec.Is2013OrLater())
			{
				switch (item)
				{
				case AttributeOrder.BoundaryLength:
				case AttributeOrder.BoundaryRegister:
					switch (m_state2013)
					{
					case State2013.Unknown:
						m_state2013 = State2013.StandardBoundaryRegister;
						break;

					case State2013.SegmentedBoundaryRegister:
						m_errors.AddError(
							$"The {item.Description()} is invalid when the {AttributeOrder.AssembledBoundaryLength.Description()} and the {AttributeOrder.BoundarySegment.Description()} are used.",
							"1149.1-2013 B.8.1.1");
						break;
					}
					break;

				case AttributeOrder.AssembledBoundaryLength:
				case AttributeOrder.BoundarySegment:
					switch (m_state2013)
					{
					case State2013.Unknown:
						m_state2013 = State2013.SegmentedBoundaryRegister;
						break;

					case State2013.StandardBoundaryRegister:
						m_errors.AddError(
							$"The {item.Description()} is invalid when the {AttributeOrder.BoundaryLength.Description()} and the {AttributeOrder.BoundaryRegister.Description()} are used.",
							"1149.1-2013 B.8.1.1");
						break;
					}
					break;
				}
			}

			if (item == AttributeOrder.Finish)
			{
				CheckMissingAttributes();
			}
			else
			{
				// Finish itself is never recorded, and the set absorbs repeats, so duplicates are
				// not reported by this checker.
				m_seenAttrs.Add(item);
			}
		}

		private void CheckMissingAttributes()
		{
			IEnumerable<AttributeOrder> missing = GetRequiredAttributes().Where(a => !m_seenAttrs.Contains(a));

			foreach (AttributeOrder attr in missing)
			{
				m_errors.AddError(
					$"The {attr.Description()} is missing.",
					GetSpecRef(attr));
			}
		}

		private IEnumerable<AttributeOrder> GetRequiredAttributes()
		{
			yield return AttributeOrder.InstructionLength;
			yield return AttributeOrder.InstructionOpcode;
			// Example: a 2013 file whose first boundary attribute is BoundarySegment is in the
			// segmented state, so a missing AssembledBoundaryLength is reported instead of
			// BoundaryLength.
			if (m_state2013 == State2013.SegmentedBoundaryRegister)
			{
				yield return AttributeOrder.AssembledBoundaryLength;
				yield return AttributeOrder.BoundarySegment;
			}
			else
			{
				yield return AttributeOrder.BoundaryLength;
				yield return AttributeOrder.BoundaryRegister;
			}

			if (Dot7)
			{
				yield return AttributeOrder.IdcodeRegisterDot7;
			}
		}

		private string GetSpecRef(AttributeOrder attr)
		{
			AttrOrderDescriptionAttribute details = attr.GetDetails();
			// Dot7 and Dot6 attributes get their own reference before the spec version is
			// consulted.
			if (details.IsDot7)
			{
				return "1149.1-2001 B.8.1.1";
			}
			else if (details.IsDot6)
			{
				return "1149.6-2003 7.4.1.3";
			}
			else if (Spec.Is2013OrLater())
			{
				return "1149.1-2013 B.8.1.1";
			}
			else
			{
				return "1149.1-2001 B.8.1.1";
			}
		}
	}
}
