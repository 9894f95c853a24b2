/*
 * View model that shows the supply chain of one vault item and lets the user edit that item's
 * part-choice list. ShowItemAsync stores the item and vault identifiers on PartChoiceList, loads
 * through LoadDataAsync and then marks the model as having data. The edit command is enabled only
 * when the editor is available and data has been loaded, and both flags re-query it when they
 * change. An accepted edit writes the new choices back, updates the list and reloads, with
 * BeginEditPartChoiceList and EndEditPartChoiceList raised around the whole edit.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common.Infrastructure;
using Melnotro.Edp.PartSearch.Views.Dialogs;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using Melnotro.Edp.SupplyChain.Contracts.CommonTypes;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using DevExpress.Mvvm;
using AsyncCommand = Melnotro.Controls.Wpf.AsyncCommand;

namespace Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels
{
    [Obsolete]
    public partial class ComponentSupplyChainViewModel : SupplierLinksViewModel
    {
        public event EventHandler BeginEditPartChoiceList;
        public event EventHandler EndEditPartChoiceList;

        private bool isPartChoiceListEditorAvailable;
        private bool hasData;

        private static IModalDialogService DialogService
        {
            get { return ServiceContainer.Default.GetService<IModalDialogService>(); }
        }

        /// <summary>
        /// The identifiers are stored on PartChoiceList rather than here, so the part-choice list
        /// and the supply-chain request share the same item.
        /// </summary>
        private string ItemGuid
        {
            get { return PartChoiceList.ItemGuid; }
            set { PartChoiceList.ItemGuid = value; }
        }

        private string VaultGuid
        {
            get { return PartChoiceList.VaultGuid; }
            set { PartChoiceList.VaultGuid = value; }
        }

        public bool IsPartChoiceListEditorAvailable
        {
            get { return isPartChoiceListEditorAvailable; }
            set
            {
                Set(ref isPartChoiceListEditorAvailable, value);
                EditPartChoiceListCommand.RaiseCanExecuteChanged();
            }
        }

        public PartChoiceListViewModel_VaultBased PartChoiceList { get; }

        public AsyncCommand EditPartChoiceListCommand { get; }

        /// <summary>
        /// Set to true only after a successful load and to false on Reset; together with
        /// IsPartChoiceListEditorAvailable it gates EditPartChoiceListCommand.
        /// </summary>
        private bool HasData
        {
            get { return hasData; }
            set
            {
                hasData = value;
                EditPartChoiceListCommand.RaiseCanExecuteChanged();
            }
        }

        public ComponentSupplyChainViewModel()
        {
            EditPartChoiceListCommand = new AsyncCommand(EditPartChoiceListAsync, CanEditPartChoiceList);
            PartChoiceList = new PartChoiceListViewModel_VaultBased { IsSelectable = false };
        }

        /// <summary>
        /// If the load throws, the error is shown and HasData keeps its previous value, so a failed
        /// first load leaves the edit command disabled.
        /// </summary>
        public async Task ShowItemAsync(string itemGuid, string vaultGuid)
        {
            try
            {
                ItemGuid = itemGuid;
                VaultGuid = vaultGuid;

                await LoadDataAsync().ConfigureAwait(true);

                HasData = true;
            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
            }
        }

        public override void Reset()
        {
            base.Reset();

            HasData = false;

            PartChoiceList.Reset();
        }


        protected async Task LoadDataAsync()
        {
            try
            {
                IsLoading = true;
                // Items is cleared before loading, so a failed load leaves the list empty rather
                // than showing the previous item's data.
                Items = null;

                var supplyChainManager = SupplyChainEntry.Instance.ComponentSupplyChainManager;
                var request = new ComponentIdRequest
                {
                    ItemGuid = ItemGuid,
                    VaultGuid = VaultGuid
                };

                // The part-choice list is loaded only when its editor is enabled, and it is loaded
                // before the supply chain is requested.
                if (IsPartChoiceListEditorAvailable)
                    await PartChoiceList.LoadDataAsync(false).ConfigureAwait(false);

                var response = await supplyChainManager.GetSupplyChainAsync(request).ConfigureAwait(false);
                Items = Convert(response);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task EditPartChoiceListAsync()
        {
            try
            {
                BeginEditPartChoiceList?.Invoke(this, EventArgs.Empty);

                await DoEditPartChoiceListAsync().ConfigureAwait(true);
            }
            catch (Exception e)
            {
                ExceptionHelper.ShowException(e);
            }
            finally
            {
                // Raised in finally so that each BeginEditPartChoiceList is paired with an End,
                // even when the dialog or the reload throws.
                EndEditPartChoiceList?.Invoke(this, EventArgs.Empty);
            }
        }

        private async Task DoEditPartChoiceListAsync()
        {
            var editPartChoiceListDialogViewModel = EditPartChoiceListDialogViewModel.Create(
                PartChoiceList,
                EditPartChoiceListDialogViewModel.Mode.EditPartChoiceList);
            // Nothing changes unless the dialog is accepted. Then the edited items are assigned
            // and UpdateDataAsync is awaited. Next, LoadDataAsync reloads the part-choice list (if
            // its editor is available) and the supply chain, and only after that does dynamic data
            // start loading.
            if (DialogService.Open(editPartChoiceListDialogViewModel))
            {
                PartChoiceList.AssignItems(editPartChoiceListDialogViewModel.Items);
                await PartChoiceList.UpdateDataAsync().ConfigureAwait(false);
                await LoadDataAsync().ConfigureAwait(false);
                PartChoiceList.StartLoadingDynamicData();
            }
        }

        private bool CanEditPartChoiceList()
        {
            return IsPartChoiceListEditorAvailable && HasData;
        }
    }
}
