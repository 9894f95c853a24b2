/*
 * Lists every value of enum T, typed as T; a non-enum T throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public static class EnumUtilities
	{
		public static IEnumerable<T> GetValues<T>()
		{
			return Enum.GetValues(typeof(T)).Cast<T>();
		}
	}
}
