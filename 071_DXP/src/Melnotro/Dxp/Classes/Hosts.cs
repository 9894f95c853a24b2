/*
 * Reports whether a host name ends with any of a fixed set of dot-prefixed domain suffixes,
 * ignoring case, so only subdomains of those domains match.
 */
using System;
using System.Linq;

namespace Melnotro.Dxp.Classes
{
	public static class Hosts
	{
		private static readonly string[] a365Hosts = {".vendor.example", ".components.example", ".partsearch.example"};

		public static bool IsA365Host(string hostToCheck)
		{
			return a365Hosts.Any(host => hostToCheck.EndsWith(host, StringComparison.OrdinalIgnoreCase));
		}
	}
}
