/*
 * Binds one check to its stored settings. ReportMode reads from storage on each get, mapping
 * ignored settings to NoReport and a missing level to Error. Setting the property writes the
 * chosen mode's settings back to storage.
 */
using Melnotro.ActiveBOM.Validation;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Server.ViewModels.Checking
{
    public class CheckSettingsItemViewModel : CheckSettingsAbstractItemViewModel
    {
        private readonly BomCheck check;
        private readonly BomValidationSettingsStorage storage;

        public CheckSettingsItemViewModel(
            BomCheck check,
            BomValidationSettingsStorage storage,
            CheckAllowanceInfo allowanceInfo)
        {
            this.check = check;
            this.storage = storage;

            AllowanceInfo = allowanceInfo;
        }

        public string DisplayName => check.DisplayName;

        public CheckReportModeViewModel ReportMode
        {
            get
            {
                var settings = check.GetSettings(storage);

                // For example, settings that are not ignored and have a null level are shown as
                // the Error mode.
                return settings.IgnoreCheck()
                    ? CheckReportModeViewModel.NoReport
                    : CheckReportModeViewModel.For(settings.Level ?? IssueLevel.Error);
            }
            set
            {
                // Writes straight to storage; no property change is raised here.
                storage.Set(check, value.Settings);
            }
        }

        public CheckAllowanceInfo AllowanceInfo { get; }
    }
}
