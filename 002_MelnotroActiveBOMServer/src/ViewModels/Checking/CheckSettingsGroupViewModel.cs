/*
 * Builds a settings group node that takes its name from the check group. Each check is wrapped in
 * an item view model carrying its allowance info, and the items are sorted by display name before
 * being added to Items.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Validation;
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Server.ViewModels.Checking
{
    public class CheckSettingsGroupViewModel : CheckSettingsAbstractItemViewModel
    {
        public CheckSettingsGroupViewModel(
            BomValidationSettingsStorage settings,
            BomChecks.Group group,
            IEnumerable<BomCheck> checks,
            GetBomCheckAllowanceDelegate getCheckVisible)
        {
            DisplayName = group.DisplayName;

            // getCheckVisible runs once per check during construction, and its result is stored in
            // the item.
            var orderedChecks = from check in checks
                                select new CheckSettingsItemViewModel(check, settings, getCheckVisible(check.Id)) into vm
                                orderby vm.DisplayName
                                select vm;

            Items.AddRange(orderedChecks);
        }

        public string DisplayName { get; }
    }
}
