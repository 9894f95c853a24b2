/*
 * Appends path segments to a URI, trimming slashes so that each join has exactly one; "a/" plus
 * "/b" gives "a/b".
 */
using System;
using System.Linq;

namespace Melnotro.Dxp.Classes
{
	public static class UriExtensions
	{
		public static Uri Append(this Uri uri, params string[] paths)
		{
			return new Uri(paths.Aggregate(uri.AbsoluteUri, (current, path) => $"{current.TrimEnd('/')}/{path.TrimStart('/')}"));
		}
	}
}
