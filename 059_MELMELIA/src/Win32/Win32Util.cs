/*
 * Calls a function that fills a StringBuilder and returns a length. Zero gives null, and a length
 * reaching capacity causes one retry at that length plus one.
 */
using System;

namespace MELMELIA.Win32
{
	internal static class Win32Util
	{
		public static string CallStringBuilderFunction(Func<System.Text.StringBuilder, int> function, int capacity = 256)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(capacity);
			int ret = function(sb);
			if (ret == 0)
				return null;
			if (ret >= sb.Capacity)
			{
				sb.Capacity = ret + 1;
				function(sb);
			}
			return sb.ToString();
		}
	}
}
