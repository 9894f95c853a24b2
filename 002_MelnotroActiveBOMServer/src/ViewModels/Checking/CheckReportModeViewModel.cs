/*
 * Fixed set of report mode choices: one shared instance per non-default IssueLevel, plus NoReport,
 * which ignores the check. For returns the shared instance for a level. All lists the level modes
 * in level order and leaves out NoReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Validation;
using Melnotro.BOM;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Server.ViewModels.Checking
{
    public sealed class CheckReportModeViewModel : IComparable
    {
        /// <summary>
        /// Must stay above All, because static initializers run in text order and All reads this
        /// dictionary.
        /// </summary>
        private static readonly Dictionary<IssueLevel, CheckReportModeViewModel> modes =
            EnumExtensions.GetValuesExceptDefault<IssueLevel>().ToDictionary(level => level, level => new CheckReportModeViewModel(level));

        public static CheckReportModeViewModel NoReport { get; } = new CheckReportModeViewModel(BomCheckSettings.Ignore(), "No Report");

        public static CheckReportModeViewModel For(IssueLevel settingsLevel)
        {
            // A default or unknown level is not a key and throws KeyNotFoundException.
            return modes[settingsLevel];
        }

        public IBomCheckSettings Settings { get; }
        public string DisplayText { get; }

        public static IReadOnlyList<CheckReportModeViewModel> All { get; } = modes.OrderBy(it => it.Key).Select(it => it.Value).ToArray();

        private CheckReportModeViewModel(BomCheckSettings settings, string displayText)
        {
            Settings = settings;
            DisplayText = displayText;
        }

        private CheckReportModeViewModel(IssueLevel level)
        {
            Settings = BomCheckSettings.With(level);
            DisplayText = IssueLevelViewModel.ForLevel(level).DisplayName;
        }

        public int CompareTo(object obj)
        {
            // Compares by level; if this mode's level is null, the result is 0 whatever the other
            // object is.
            return Settings.Level?.CompareTo((obj as CheckReportModeViewModel)?.Settings?.Level) ?? 0;
        }
    }
}
