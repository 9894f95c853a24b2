/*
 * Wraps a vault-backed part choice list for one item and lets the user edit it in a modal dialog,
 * then writes the edited items back. Editability is decided once in the constructor. Both edit
 * methods follow the same path: load the list, open the bind-info dialog with the component
 * parameters, and, only if the user confirms, enable changes, copy in the dialog's items and run
 * the update. One method awaits, the other blocks.
 */
using Melnotro.Edp.Classes.Vault;
using Melnotro.Edp.PartSearch.Views.Dialogs;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using DevExpress.Mvvm;
using Rt_EDMS;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Melnotro.Edp.PartSearch.Plugin
{
    public class PartChoiceListEditorDialogHandler
    {
        public PartChoiceListViewModel_VaultBased PartChoiceList { get; }

        public PartChoiceListEditorDialogHandler(string itemGuid, string vaultGuid)
        {
            // Editability is read once here, so later permission changes in the vault are not seen
            // by this handler.
            var isEditable = IsItemEditable(vaultGuid, itemGuid);

            // Selection is allowed exactly when editing is, and ApplyChanges stays false until a
            // dialog is confirmed.
            PartChoiceList = new PartChoiceListViewModel_VaultBased
            {
                VaultGuid = vaultGuid,
                ItemGuid = itemGuid,
                IsEditable = isEditable,
                IsSelectable = isEditable,
                ApplyChanges = false
            };
        }

        /// <summary>
        /// Returns false for an empty vault GUID, an unknown vault or an item not found in it;
        /// otherwise the item's update permission decides.
        /// </summary>
        private static bool IsItemEditable(string vaultGuid, string itemGuid)
        {
            if (string.IsNullOrEmpty(vaultGuid))
            {
                return false;
            }

            if (!VaultUtils.TryGetVaultByGuid(vaultGuid, out IEDMS_Vault vault, out string _))
            {
                return false;
            }

            IULB_Item item = vault.ItemByGUID(itemGuid);
            return item != null && item.GetCanUpdate();
        }

        private static IModalDialogService DialogService => ServiceContainer.Default.GetService<IModalDialogService>();

        public async Task<bool> EditPartChoiceListAsync(IDictionary<string, string> componentParameters)
        {
            // Resumes on the captured context, so the dialog below opens on the caller's context;
            // a failed load returns false without showing it.
            if (!await PartChoiceList.LoadDataAsync(false).ConfigureAwait(true))
            {
                return false;
            }

            var dialogModel = EditPartChoiceListDialogViewModel.Create(
                PartChoiceList,
                EditPartChoiceListDialogViewModel.Mode.BindInfo,
                componentParameters);

            if (DialogService.Open(dialogModel))
            {
                // Set before the items are assigned and updated, so those calls run with changes
                // enabled.
                PartChoiceList.ApplyChanges = true;
                PartChoiceList.AssignItems(dialogModel.Items);
                await PartChoiceList.UpdateDataAsync().ConfigureAwait(false);
                return true;
            }

            return false;
        }


        public bool EditPartChoiceList(IDictionary<string, string> componentParameters)
        {
            // Blocks until loading completes, giving the same early false as the async variant.
            if (!PartChoiceList.LoadDataAsync(false).Result)
            {
                return false;
            }

            var dialogModel = EditPartChoiceListDialogViewModel.Create(
                PartChoiceList,
                EditPartChoiceListDialogViewModel.Mode.BindInfo,
                componentParameters);

            if (DialogService.Open(dialogModel))
            {
                PartChoiceList.ApplyChanges = true;
                PartChoiceList.AssignItems(dialogModel.Items);

                // Blocks until the update has finished; a failure is rethrown to the caller.
                PartChoiceList.UpdateDataAsync().GetAwaiter().GetResult();

                return true;
            }

            return false;
        }
    }
}
