/*
 * Builds order checkers: either a lax presence-only checker, or a strict OrderChecker whose
 * provider comes from the spec version. The 1149.7 provider takes priority over the version, and
 * the 1149.6 provider wraps whichever provider was chosen.
 */
namespace MELMELIA.Bsdl.Parser.Ordering
{
	internal static class OrderCheckerFactory
	{
		public static LaxChecker GetLax(ErrorCollection errors)
		{
			return new LaxChecker(errors);
		}

		public static IOrderChecker Get(
			ErrorCollection errors,
			SpecVersion spec,
			bool dot6 = false, bool dot7 = false)
		{
			return new OrderChecker(errors, GetProvider(spec, dot6, dot7));
		}

		private static IOrderProvider GetProvider(SpecVersion spec, bool dot6, bool dot7)
		{
			IOrderProvider specProvider;

			if (dot7)
			{
				specProvider = new OrderProviderDot7();
			}
			else
			{
				switch (spec)
				{
				case SpecVersion.Std_1149_1_1990:
					specProvider = new OrderProvider1990();
					break;
				case SpecVersion.Std_1149_1_2013:
					specProvider = new OrderProvider2013();
					break;
				// Any other version, including 2001 itself, uses the 2001 rules.
				default:
					specProvider = new OrderProvider2001();
					break;
				}
			}

			if (dot6)
			{
				specProvider = new OrderProviderDot6(specProvider);
			}
			return specProvider;
		}
	}
}
