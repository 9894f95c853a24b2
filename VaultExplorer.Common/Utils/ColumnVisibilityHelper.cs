using System;

namespace VaultExplorer.Common.Utils
{
    /// <summary>Which parameter columns the explorer offers users.</summary>
    public static class ColumnVisibilityHelper
    {
        /// <summary>
        /// A column is offered unless it has no name or is one of the vault's internal parameters (their
        /// names start with '_').
        /// </summary>
        public static bool IsVisibleForUser(string columnName)
        {
            return !string.IsNullOrWhiteSpace(columnName) && !columnName.StartsWith("_", StringComparison.Ordinal);
        }
    }
}
