using System;
using Melnotro.WebAppHost.Constants;

namespace Melnotro.WebAppHost.Helpers
{
    /// <summary>
    /// Converts browser addresses under the base address into scene-based and relative forms; a
    /// leading "www." of the host is ignored when matching.
    /// </summary>
    public static class UriHelper
    {
        /// <summary>
        /// The part of the address after the base address; an address outside it is returned as it is.
        /// </summary>
        public static string GetRelativeAddress(string baseAddress, string address)
        {
            return TryGetRelativeAddress(baseAddress, address, out var relativeAddress) ? relativeAddress : address;
        }

        /// <summary>
        /// The address with the base address replaced by the scene address; an address outside the
        /// base address is returned as it is.
        /// </summary>
        public static string GetSceneBasedAddress(string sceneAddress, string baseAddress, string address)
        {
            return TryGetRelativeAddress(baseAddress, address, out var relativeAddress) ? sceneAddress + relativeAddress : address;
        }

        private static bool TryGetRelativeAddress(string baseAddress, string address, out string relativeAddress)
        {
            relativeAddress = null;
            if (string.IsNullOrEmpty(baseAddress) || string.IsNullOrEmpty(address))
            {
                return false;
            }

            var normalizedBase = WithoutWww(baseAddress);
            var normalizedAddress = WithoutWww(address);
            if (!normalizedAddress.StartsWith(normalizedBase, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            relativeAddress = normalizedAddress.Substring(normalizedBase.Length);
            return true;
        }

        private static string WithoutWww(string address)
        {
            var hostStart = address.IndexOf(Uri.SchemeDelimiter, StringComparison.Ordinal);
            hostStart = hostStart < 0 ? 0 : hostStart + Uri.SchemeDelimiter.Length;
            return string.Compare(address, hostStart, UriConsts.WwwPart, 0, UriConsts.WwwPart.Length, StringComparison.OrdinalIgnoreCase) == 0
                ? address.Remove(hostStart, UriConsts.WwwPart.Length)
                : address;
        }
    }
}
