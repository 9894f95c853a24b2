/*
 * View model for the part choices of a vault item. Init stores the vault, item and revision
 * identifiers and asks the host helper whether the item is editable. Loading delegates to the
 * part-choice list and turns any failure into ErrorText. Add appends the chosen pairs, saves them
 * through UpdateDataAsync and reloads, while Remove deletes the selected items and saves. If
 * saving fails, the list is reloaded from its source. Component parameters for the add dialog are
 * fetched once per Init and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Engine.Interfaces.Exceptions;
using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using ComponentInfo = Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto.ComponentInfo;

namespace Melnotro.Edp.PartSearch.Views.SupplyChain.ViewModels
{
    public class SupplyChainViewModel_VaultBased : SupplyChainViewModelBase, ISupplyChainWpfViewModel_VaultBased
    {
        /// <summary>
        /// Static, resolved once when the type initialises and shared by all instances.
        /// </summary>
        private static readonly IVaultHelper VaultHelper = SupplyChainEntry.Instance.VaultHelper;
        private static readonly Engine.Interfaces.EdpInteraction.IDxpHelper DxpHelper = Engine.Interfaces.ServiceFactory.Instance.GetDxpHelper();

        private string vaultGuid;
        private string revisionGuid;
        /// <summary>
        /// Cache filled by GetComponentParameters and reset to null by Init, so a newly initialised
        /// item fetches its own parameters.
        /// </summary>
        private IDictionary<string, string> componentParameters;
        private string errorText;

        public string ErrorText
        {
            get { return errorText; }
            set { Set(ref errorText, value); }
        }

        private PartChoiceListViewModel_VaultBased VaultBasedPartChoices => PartChoices as PartChoiceListViewModel_VaultBased;

        public SupplyChainViewModel_VaultBased(bool isReadOnly)
            : base(isReadOnly)
        {
            // IsSelectable is set to true so that CanAdd and CanRemove can pass; editability stays
            // false until Init decides it.
            PartChoices = new PartChoiceListViewModel_VaultBased
            {
                IsSelectable = true,
                IsEditable = false
            };
        }

        public void Init(string vaultGuid, string itemGuid, string revisionGuid)
        {
            this.vaultGuid = vaultGuid;
            this.revisionGuid = revisionGuid;
            VaultBasedPartChoices.VaultGuid = vaultGuid;
            VaultBasedPartChoices.ItemGuid = itemGuid;
            componentParameters = null;

            // When the host service is unavailable, IsEditable keeps whatever value it already
            // had.
            if (!DxpHelper.IsServiceAvailable())
            {
                return;
            }
            VaultBasedPartChoices.IsEditable = DxpHelper.IsItemEditable(vaultGuid, itemGuid);
        }

        protected override async Task<bool> HandleLoadSupplyChainDataAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Cleared before each load, so a message from an earlier failure does not outlive
                // a successful load.
                ErrorText = null;
                return
                    await
                    PartChoices.LoadDataAsync(cancellationToken, true).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                // The failure is absorbed here, so the base class sees a normal false result,
                // keeps its error flag clear and leaves the commands enabled.
                ErrorText = GetErrorText(ex);
                return false;
            }
        }

        private static string GetErrorText(Exception ex)
        {
            // Server exceptions get a "Server error: " prefix; every other exception uses the
            // plain message helper.
            var serverException = ex as ServerException;
            if (serverException != null)
            {
                return "Server error: " + serverException.GetErrorMessage();
            }

            return ex.GetErrorMessage();
        }

        private async Task UpdateDataAsync()
        {
            try
            {
                await VaultBasedPartChoices.UpdateDataAsync().ConfigureAwait(true);
            }
            catch (Exception)
            {
                // Fallback after a failed save: the list is reloaded from its source so that it
                // drops unsaved changes, and the reload's exceptions go through
                // IgnoreAllExceptions.
                await PartChoices.LoadDataAsync(true).IgnoreAllExceptions();
            }
        }

        /// <summary>
        /// Being async void, this returns to the command at the first await; errors from saving or
        /// reloading end up in ErrorText.
        /// </summary>
        protected override async void HandleAdd(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<Engine.Interfaces.PartChoice.PartChoice, ManufacturerPart>> items)
        {
            foreach (var item in items)
            {
                VaultBasedPartChoices.AddItem(item.Key, item.Value);
            }

            try
            {
                await UpdateDataAsync().ConfigureAwait(true);
                // Reloads after saving so the list shows the stored state.
                await PartChoices.LoadDataAsync(true);
            }
            catch (Exception ex)
            {
                ErrorText = GetErrorText(ex);
            }
        }

        protected override async void Remove()
        {
            // ToList copies the selection first, so the loop does not enumerate a collection that
            // the removals may change.
            foreach (var item in VaultBasedPartChoices.SelectedItems.ToList())
            {
                VaultBasedPartChoices.Items.Remove(item);
            }
            await UpdateDataAsync();
        }

        protected override bool CanAdd()
        {
            // Adding also requires a selectable list whose Items collection exists.
            return base.CanAdd() && VaultBasedPartChoices.IsSelectable && VaultBasedPartChoices.Items != null;
        }

        protected override bool CanRemove()
        {
            // Removal needs at least one selected item on top of the base conditions.
            return base.CanRemove() && VaultBasedPartChoices.IsSelectable &&
                VaultBasedPartChoices.SelectedItems != null &&
                VaultBasedPartChoices.SelectedItems.Any();
        }

        protected override IDictionary<string, string> ComponentParameters => GetComponentParameters();

        /// <summary>
        /// Lookup errors are swallowed and leave the cache null, so the method returns null and
        /// retries on the next call.
        /// </summary>
        private IDictionary<string, string> GetComponentParameters()
        {
            try
            {
                if (componentParameters == null)
                {
                    var componentInfo = new ComponentInfo(ComponentInfo.ComponentType.LibraryComponent, revisionGuid, vaultGuid);
                    componentParameters = VaultHelper.GetComponentParameters(componentInfo);
                }
            }
            catch (Exception)
            {
            }

            return componentParameters;
        }
    }
}
