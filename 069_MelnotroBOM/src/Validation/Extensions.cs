/*
 * Maps issue levels to display text through a fixed lookup table.
 */
using System.Collections.Generic;

namespace Melnotro.BOM.Validation
{
    public static class Extensions
    {
        private static IReadOnlyDictionary<IssueLevel, string> IssueLevelDisplayName { get; } = new Dictionary<IssueLevel, string>
        {
            { IssueLevel.FatalError, "Fatal error" },
            { IssueLevel.Error, "Error" },
            { IssueLevel.Warning, "Warning" },
            { IssueLevel.Clear, "Clear" },
            { IssueLevel.Undefined, "Unknown" }
        };

        public static string DisplayName(this IssueLevel issueLevel)
        {
            // Levels missing from the table fall back to the enum's ToString name, so an added
            // IssueLevel value still displays something.
            return IssueLevelDisplayName.TryGetValue(issueLevel, out var displayName) ? displayName : issueLevel.ToString();
        }
    }
}
