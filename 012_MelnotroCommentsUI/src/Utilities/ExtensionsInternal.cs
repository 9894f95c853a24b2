/*
 * String helpers for matching user identifiers. SameText compares ordinally and ignores case, and
 * IsUser accepts a profile when the ID equals either its UserID or its GlobalUserID.
 */
using System;
using Melnotro.Comments.Contracts.Model;

namespace Melnotro.Comments.UI.Utilities
{
    /// <summary>
    /// Extension class used in Comments only
    /// </summary>
    public static class ExtensionsInternal
    {
        internal static bool SameText(this String str1, string str2)
        {
            return String.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }
        internal static bool IsUser(this UserProfileInfo userInfo, string guid)
        {
            // An empty ID never matches, even against an empty UserID.
            if (string.IsNullOrEmpty(guid) || userInfo == null)
                return false;
            return guid.SameText(userInfo.UserID) || guid.SameText(userInfo.GlobalUserID);
        }
    }
}
