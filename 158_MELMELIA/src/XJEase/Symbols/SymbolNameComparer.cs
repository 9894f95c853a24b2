/*
 * Equals and GetHashCode match names exactly, while Compare orders names by current culture
 * ignoring case. Two symbols can therefore compare as 0 yet not be equal.
 */
using System.Collections.Generic;

namespace MELMELIA.XJEase.Symbols
{
	public class SymbolNameComparer : IEqualityComparer<Symbol>, IComparer<Symbol>
	{
		public static readonly SymbolNameComparer Instance = new SymbolNameComparer();

		public bool Equals(Symbol x, Symbol y)
		{
			return x.Name == y.Name;
		}

		public int GetHashCode(Symbol sym)
		{
			return sym.Name.GetHashCode();
		}

		public int Compare(Symbol x, Symbol y)
		{
			// A null x sorts after a non-null y.
			if (x == null)
			{
				if (y == null)
					return 0;
				else
					return 1;
			}
			if (y == null)
				return 0;
			return string.Compare(x.Name, y.Name, System.StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
