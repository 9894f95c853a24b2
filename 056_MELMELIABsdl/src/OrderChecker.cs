/*
 * Checks that the attributes of a BSDL file appear in the order the relevant standard expects,
 * reporting missing, repeated, misplaced or version-invalid attributes to a shared
 * ErrorCollection. Get picks a checker from the spec version and the 1149.6 and 1149.7 flags, and
 * GetLax returns one that reports nothing. The caller passes each attribute in file order to
 * Check, so each checker keeps the last accepted attribute and compares every new one against it.
 * Attributes whose order position the code skips when reporting a missing attribute are found by
 * walking the AttributeOrder values between the last accepted attribute and the new one.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common.Reflection;

namespace MELMELIA.Bsdl
{
	internal static class OrderChecker
	{
		public static IOrderChecker Get(SpecVersion version, bool dot6, bool dot7, ErrorCollection errors)
		{
			IOrderChecker checker;

			// The 1149.7 flag takes precedence over the spec version, and any checker chosen here,
			// including the 1149.7 one, is wrapped by the 1149.6 checker when dot6 is set.
			if (dot7)
			{
				checker = new OrderCheckerDot7(errors);
			}
			else if (version == SpecVersion.BSDL_1149_1990)
			{
				checker = new OrderChecker1990(errors);
			}
			else
			{
				checker = new OrderChecker1994(errors, dot6);
			}

			if (dot6)
			{
				checker = new OrderCheckerDot6(errors, checker);
			}

			return checker;
		}

		public static IOrderChecker GetLax()
		{
			return new OrderCheckerLax();
		}

		private static AttrOrderDescriptionAttribute GetAttr(AttributeOrder en)
		{
			return en.GetAttribute<AttrOrderDescriptionAttribute>();
		}

		private abstract class OrderCheckerBase : IOrderChecker
		{
			protected ErrorCollection m_errors;
			/// <summary>
			/// Last attribute accepted in order; it starts at Start and is left unchanged when an
			/// attribute is rejected as out of order or repeated, so one stray line does not move
			/// the reference point.
			/// </summary>
			protected AttributeOrder m_lastAttr;

			protected OrderCheckerBase(ErrorCollection errors)
			{
				m_errors = errors;
				m_lastAttr = AttributeOrder.Start;
			}

			public abstract void Check(AttributeOrder item, bool multiple, int lineNo);
		}

		private class OrderCheckerLax : IOrderChecker
		{
			public virtual void Check(AttributeOrder item, bool multiple, int lineNo)
			{
			}
		}

		private class OrderChecker1990 : OrderCheckerBase
		{
			public OrderChecker1990(ErrorCollection errors) : base(errors) { }

			public override void Check(AttributeOrder item, bool multiple, int lineNo)
			{
				AttributeOrder expected;
				object[] substs;

				// An attribute outside the 1990 set is only warned about; it still goes through
				// the order checks below.
				if (!item.GetAttribute<AttrOrderDescriptionAttribute>().Is1990)
				{
					substs = new object[] { multiple ? "A" : "The", item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
					m_errors.AddWarning("1149.1-2001 B.13", lineNo, "{0} {1} is not valid in an 1149.1-1990 file.", substs);
				}

				// Every AttributeOrder value strictly between the last accepted one and this one
				// was skipped; for example, last Start and item Start+3 examine Start+1 and
				// Start+2. When item is not after the last one, the loop does not run.
				expected = m_lastAttr + 1;
				if (expected < item)
				{
					do
					{
						if (expected.GetAttribute<AttrOrderDescriptionAttribute>().Is1990 && expected.GetAttribute<AttrOrderDescriptionAttribute>().Required)
						{
							substs = new object[] { expected.GetAttribute<AttrOrderDescriptionAttribute>().Description };
							m_errors.AddWarning("1149.1-2001 B.8.1.1", lineNo, "The {0} is missing.", substs);
						}
					} while (++expected < item);
				}

				AttributeOrder attr = m_lastAttr;
				if (attr > item)
				{
					// An IdcodeRegister following a UsercodeRegister is tolerated and is accepted
					// as the new last attribute.
					if (!(attr == AttributeOrder.UsercodeRegister && item == AttributeOrder.IdcodeRegister))
					{
						substs = new object[] { multiple ? "A" : "The", item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
						m_errors.AddWarning("1149.1-2001 B.8.1.1", lineNo, "{0} {1} is included out of order.", substs);
						return;
					}
				}
				else if (!multiple && attr == item)
				{
					substs = new object[] { item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
					m_errors.AddWarning("1149.1-2001 B.8.1.1", lineNo, "The {0} is present twice.", substs);
					return;
				}

				m_lastAttr = item;
			}
		}

		private class OrderChecker1994 : OrderCheckerBase
		{
			private bool m_dot6;

			public OrderChecker1994(ErrorCollection errors, bool dot6)
				: base(errors)
			{
				m_dot6 = dot6;
			}

			public override void Check(AttributeOrder item, bool multiple, int lineNo)
			{
				AttributeOrder expected = (AttributeOrder)(m_lastAttr + 1);
				object[] substs;
				if (expected < item)
				{
					do
					{
						// Unlike the 1990 checker, a skipped required 1994 attribute is reported
						// as an error rather than a warning.
						if (expected.GetAttribute<AttrOrderDescriptionAttribute>().Required && expected.GetAttribute<AttrOrderDescriptionAttribute>().Is1994)
						{
							substs = new object[] { expected.GetAttribute<AttrOrderDescriptionAttribute>().Description };
							m_errors.AddError("1149.1-2001 B.8.1.1", lineNo, "The {0} is missing.", substs);
						}
					} while (++expected < item);
				}

				if (!m_dot6 && item.GetAttribute<AttrOrderDescriptionAttribute>().IsDot6)
				{
					substs = new object[] { item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
					m_errors.AddWarning("1149.6-2003", lineNo, "The {0} is not valid unless the 1149.6-2003 package has been included.", substs);
				}
				else if (item.GetAttribute<AttrOrderDescriptionAttribute>().IsDot7)
				{
					substs = new object[] { item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
					m_errors.AddWarning("1149.7-2009", lineNo, "The {0} is not valid unless the 1149.7-2009 package has been included.", substs);
				}

				AttributeOrder attr = m_lastAttr;
				if (attr > item)
				{
					if (!(attr == AttributeOrder.UsercodeRegister && item == AttributeOrder.IdcodeRegister))
					{
						substs = new object[] { multiple ? "A" : "The", item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
						m_errors.AddWarning("1149.1-2001 B.8.1.1", lineNo, "{0} {1} is included out of order.", substs);
						return;
					}
				}
				else if (!multiple && attr == item)
				{
					substs = new object[] { item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
					m_errors.AddWarning("1149.1-2001 B.8.1.1", lineNo, "The {0} is present twice.", substs);
					return;
				}

				m_lastAttr = item;
			}
		}

		private class OrderCheckerDot6 : OrderCheckerBase
		{
			/// <summary>
			/// Checker that receives the attributes this wrapper lets through; this wrapper keeps
			/// its own m_lastAttr separately from the one in m_underlying.
			/// </summary>
			private IOrderChecker m_underlying;

			public OrderCheckerDot6(ErrorCollection errors, IOrderChecker underlying)
				: base(errors)
			{
				m_underlying = underlying;
			}

			public override void Check(AttributeOrder item, bool multiple, int lineNo)
			{
				object[] substs;
				if (item.GetAttribute<AttrOrderDescriptionAttribute>().IsDot6)
				{
					AttributeOrder lastAttr = m_lastAttr;
					// No attribute past DesignWarning has been accepted yet, so this starts the
					// 1149.6 block, and the first entry of that block is expected to be
					// Dot6ComponentConformance.
					if (lastAttr <= AttributeOrder.DesignWarning)
					{
						if (item != AttributeOrder.Dot6ComponentConformance)
						{
							substs = new object[] { AttributeOrder.Dot6ComponentConformance.GetAttribute<AttrOrderDescriptionAttribute>().Description };
							m_errors.AddError("1149.6-2003 7.4.1.1", lineNo, "The {0} is missing.", substs);
						}

						m_underlying.Check(item, multiple, lineNo);
						m_lastAttr = item;
					}
					else if (lastAttr.GetAttribute<AttrOrderDescriptionAttribute>().IsDot6)
					{
						m_underlying.Check(item, multiple, lineNo);
						m_lastAttr = item;
					}
					else
					{
						substs = new object[] { multiple ? "A" : "The", item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
						m_errors.AddWarning("1149.6-2003 7.4.1.3", lineNo, "{0} {1} is included out of order.", substs);
					}
				}
				else
				{
					AttributeOrder lastAttr = m_lastAttr;
					// Start is excluded before its description attribute is read. Once inside the
					// 1149.6 block, only DesignWarning and Finish may follow it; any other
					// attribute is warned about here and is not passed on.
					if (lastAttr != AttributeOrder.Start && lastAttr.GetAttribute<AttrOrderDescriptionAttribute>().IsDot6)
					{
						switch (item)
						{
							case AttributeOrder.DesignWarning:
							case AttributeOrder.Finish:
								CallUnderlyingChecker(item, multiple, lineNo);
								return;
						}

						substs = new object[] { multiple ? "A" : "The", item.GetAttribute<AttrOrderDescriptionAttribute>().Description };
						m_errors.AddWarning("1149.1-2001 B.8.1.1", lineNo, "{0} {1} is included out of order.", substs);
					}
					else
					{
						CallUnderlyingChecker(item, multiple, lineNo);
					}
				}
			}

			private void CallUnderlyingChecker(AttributeOrder item, bool multiple, int lineNo)
			{
				// The underlying checker runs first and then this wrapper records the attribute,
				// so both checkers see the same sequence.
				m_underlying.Check(item, multiple, lineNo);
				m_lastAttr = item;
			}
		}

		private class OrderCheckerDot7 : OrderCheckerBase
		{
			/// <summary>
			/// Expected attribute sequence for a 1149.7 file, built once from the AttributeOrder
			/// values in enum order.
			/// </summary>
			private readonly List<AttributeOrder> m_order;

			public OrderCheckerDot7(ErrorCollection errors)
				: base(errors)
			{
				m_order = new List<AttributeOrder>();
				foreach (AttributeOrder item in EnumExtensions.GetValues<AttributeOrder>())
				{
					AttrOrderDescriptionAttribute attr = GetAttr(item);

					// Values marked IsDot7 are never added by the default branch; they enter the
					// list only where the cases below append them.
					if (attr != null && attr.IsDot7)
					{
						continue;
					}

					// The five named cases append the listed values at that point instead of
					// taking the default branch.
					switch (item)
					{
						default:
							m_order.Add(item);
							break;

						case AttributeOrder.DesignWarning:
							m_order.Add(AttributeOrder.ComponentConformanceAdapter);
							m_order.Add(AttributeOrder.ComponentConformanceStl);
							break;

						case AttributeOrder.QueryInformation:
							m_order.Add(AttributeOrder.TapClass);
							m_order.Add(AttributeOrder.ScanPorts);
							break;

						case AttributeOrder.CompliancePatterns:
							m_order.Add(AttributeOrder.CompliancePatternsStl);
							break;

						case AttributeOrder.IdcodeRegister:
							m_order.Add(AttributeOrder.IdcodeRegisterDot7);
							break;

						case AttributeOrder.Dot6ChainSerialPath:
							m_order.Add(AttributeOrder.ConfigRegister0);
							m_order.Add(AttributeOrder.ConfigRegister1);
							m_order.Add(AttributeOrder.ConfigRegister2);
							m_order.Add(AttributeOrder.ConfigRegister3);
							m_order.Add(AttributeOrder.BsdlExtension);
							break;
					}

					// Enum values after Finish are not added to the sequence.
					if (item == AttributeOrder.Finish)
					{
						break;
					}
				}
			}

			public override void Check(AttributeOrder item, bool multiple, int lineNo)
			{
				int expected;
				// Positions come from m_order rather than the enum's numeric values, so a value
				// missing from the list gives -1.
				int i = m_order.IndexOf(item);
				AttrOrderDescriptionAttribute attr = item.GetAttribute<AttrOrderDescriptionAttribute>();

				int lastAttrOrder = m_order.IndexOf(m_lastAttr);
				if (lastAttrOrder >= 0)
				{
					// For example, a last index of 2 and an item index of 5 examine entries 3 and
					// 4 and report each required one as missing.
					expected = lastAttrOrder + 1;
					if (expected < i)
					{
						do
						{
							AttributeOrder current = m_order[expected];
							if (current.GetAttribute<AttrOrderDescriptionAttribute>().Required)
							{
								// IdcodeRegisterDot7 is not reported as missing when it is skipped
								// for a UsercodeRegister, in line with the
								// IdcodeRegisterDot7-after-UsercodeRegister exception below.
								if (!(item == AttributeOrder.UsercodeRegister && current == AttributeOrder.IdcodeRegisterDot7))
								{
									object[] substs = new object[] { current.GetAttribute<AttrOrderDescriptionAttribute>().Description };
									m_errors.AddError("1149.1-2001 B.8.1.1", lineNo, "The {0} is missing.", substs);
								}
							}
						} while (++expected < i);
					}
				}

				// An attribute not in the sequence is warned about and never becomes the last
				// attribute.
				if (i < 0)
				{
					object[] substs = new object[] { attr.Description };
					m_errors.AddWarning("1149.7-2009", lineNo, "The {0} is not valid in a 1149.7-2009 file.", substs);
				}
				else
				{
					string section;

					// The cited section in the warnings below depends on whether the attribute
					// comes from 1149.7 or from 1149.1.
					if (attr.IsDot7)
					{
						section = "1149.7-2009 30.10.1.1.2";
					}
					else
					{
						section = "1149.1-2001 B.8.1.1";
					}

					if (lastAttrOrder > i)
					{
						if (!(m_lastAttr == AttributeOrder.UsercodeRegister && item == AttributeOrder.IdcodeRegisterDot7))
						{
							object[] substs = new object[] { multiple ? "A" : "The", attr.Description };
							m_errors.AddWarning(section, lineNo, "{0} {1} is included out of order.", substs);
							return;
						}
					}
					else if (!multiple && m_lastAttr == item)
					{
						object[] substs = new object[] { attr.Description };
						m_errors.AddWarning(section, lineNo, "The {0} is present twice.", substs);
						return;
					}

					m_lastAttr = item;
				}
			}
		}
	}
}
