using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.UI.Models;
using Melnotro.Controls.Wpf.Converters;
using Melnotro.Sdk.DxpAppServer.Common;

namespace Melnotro.Comments.UI.Utilities
{
    /// <summary>
    /// Mentions in comment text, user names and times as the comments UI shows them. A user is
    /// mentioned as "@" and the e-mail address, a group as "{@" and the group name and "}".
    /// </summary>
    public static class Utils
    {
        public static MessageBoxIconToPathConverter MessageBoxIconToPathConverter => new MessageBoxIconToPathConverter();

        private static readonly Regex MentionPattern = new Regex(@"\{@(?<group>[^{}]+)\}|@(?<user>[\w.+-]+@[\w-]+(\.[\w-]+)+)");

        /// <summary>The mentions in the text, in order; the replace string is the e-mail or the group name.</summary>
        public static IEnumerable<TextMentionModel> ParseMentions(string text)
        {
            return MentionPattern.Matches(text ?? string.Empty).Cast<Match>().Select(m => new TextMentionModel
            {
                StartIndex = m.Index,
                Length = m.Length,
                OriginalString = m.Value,
                ReplaceString = m.Groups["user"].Success ? m.Groups["user"].Value : m.Groups["group"].Value,
                MentionType = m.Groups["user"].Success ? AclTrusteeType.USER : AclTrusteeType.GROUP
            }).ToList();
        }

        /// <summary>First and last name, else the user name, else the e-mail address.</summary>
        public static string GetUserNameDisplayString(UserProfileInfo user)
        {
            if (user == null)
                return string.Empty;

            var fullName = string.Join(" ", new[] { user.FirstName, user.LastName }.Where(n => !string.IsNullOrWhiteSpace(n)));
            return !string.IsNullOrEmpty(fullName) ? fullName : !string.IsNullOrEmpty(user.UserName) ? user.UserName : user.EmailAddress ?? string.Empty;
        }

        /// <summary>How long ago the time was: "just now", minutes, hours or days ago, else the date.</summary>
        public static string CalculateDateTimeNowDeltaText(DateTime time)
        {
            var delta = DateTime.Now - time;
            if (delta.TotalMinutes < 1)
                return "just now";
            if (delta.TotalHours < 1)
                return Ago((int)delta.TotalMinutes, "minute");
            if (delta.TotalDays < 1)
                return Ago((int)delta.TotalHours, "hour");
            if (delta.TotalDays < 7)
                return Ago((int)delta.TotalDays, "day");
            return time.ToString("d MMM yyyy");
        }

        private static string Ago(int count, string unit) => count + " " + unit + (count == 1 ? string.Empty : "s") + " ago";
    }
}
