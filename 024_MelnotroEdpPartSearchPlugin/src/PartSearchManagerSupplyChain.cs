/*
 * Adds the supply-chain half of PartSearchManager: the search panel, modal part-selection and
 * part-choice dialogs, supply-chain WPF views and view models, asynchronous part-choice-list
 * editing, and result-count queries. Most entry points first call
 * SupplyChainEntry.EnsureVaultsInitialized so vault state is ready before any dialog or search
 * uses it. The dialog methods share one pattern: build a result model, open the view model through
 * DialogService, and copy the selection into the model only when IsSuccess is true. A cancelled
 * dialog therefore returns IsSuccess false with the selection left at its initial value.
 * CreateOrEditPcl waits synchronously on CreateOrEditPclAsync by pushing a nested dispatcher
 * frame.
 */
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.Classes;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Interfaces;
using Melnotro.Edp.PartSearch.Interfaces.Models;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.PartSearch.Plugin.SupplyChain;
using Melnotro.Edp.PartSearch.Views.Common.Infrastructure;
using Melnotro.Edp.PartSearch.Views.Dialogs;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;
using Melnotro.Edp.PartSearch.Views.SupplyChain.ViewModels;
using Melnotro.Edp.PartSearch.Views.SupplyChain.Views;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using DevExpress.Mvvm;
using DXP;

namespace Melnotro.Edp.PartSearch.Plugin
{
	internal partial class PartSearchManager
	{
		public void ShowSearchPanel(string searchString = "")
		{
			// The panel is started and made visible before the search runs, and with the default
			// empty string it opens with no search text.
			Plugin?.StartPanel(false);
			GlobalVars.GUIManager.SetPanelVisibleInCurrentForm(
				"Melnotro.Edp.PartSearch.Plugin",
				true);

			Plugin?.Search(searchString, true);
		}

		public PartSearchDialogModel ShowSelectPartDialog()
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			var dialogModel = new PartSearchDialogModel();
			var vm = new PartSearchDialogViewModel();
			dialogModel.IsSuccess = DialogService.Open(vm);
			if (dialogModel.IsSuccess)
			{
				dialogModel.SelectedPart = vm.SelectedPart;
			}

			return dialogModel;
		}

		public PartSearchDialogModel GetPartByAcquisitionRequest(string requestId)
		{
			var part = acquisitionRequestsService.GetAndRemoveRequestData(requestId);
			var dialogModel = new PartSearchDialogModel();
			// No dialog is shown and the vaults are not initialized. IsSuccess is true exactly
			// when the service returned a part.
			dialogModel.IsSuccess = part != null;
			dialogModel.SelectedPart = part;
			return dialogModel;
		}

		public PartSearchDialogModel ShowSelectPartWithOptionsDialog(
			SelectPartOptions options)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			var dialogModel = new PartSearchDialogModel();
			var vm = new PartSearchDialogViewModel(false, false, options);
			dialogModel.IsSuccess = DialogService.Open(vm);
			if (dialogModel.IsSuccess)
			{
				dialogModel.SelectedPart = vm.SelectedPart;
			}

			return dialogModel;
		}

		[System.Obsolete]
		public AddPartChoiceDialogModel ShowAddPartChoiceDialog(
			System.Collections.Generic.IDictionary<string, string> componentParameters = null)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			var dialogModel = new AddPartChoiceDialogModel();
			// Unlike the plural variant, the parameters are set through a property and a single
			// SelectedPart is returned.
			var vm = new AddPartChoiceDialogViewModel { ComponentParameters = componentParameters };

			dialogModel.IsSuccess = DialogService.Open(vm);
			if (dialogModel.IsSuccess)
			{
				dialogModel.SelectedPart = vm.SelectedPart;
			}

			return dialogModel;
		}

		public AddPartChoicesDialogModel ShowAddPartChoicesDialog(
			System.Collections.Generic.IDictionary<string, string> componentParameters = null)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			var dialogModel = new AddPartChoicesDialogModel();
			var vm = new AddPartChoiceDialogViewModel(componentParameters, true, false);
			dialogModel.IsSuccess = DialogService.Open(vm);
			if (dialogModel.IsSuccess)
			{
				dialogModel.SelectedParts = vm.SelectedParts;
			}

			return dialogModel;
		}

		public EditPartChoiceListDialogModel ShowEditPartChoiceListDialog(
			System.Collections.Generic.IReadOnlyCollection<PartChoiceModel> partChoices,
			System.Collections.Generic.IDictionary<string, string> componentParameters = null)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			// The model is pre-filled with a copy of the input, so a cancelled dialog returns the
			// original choices. A null partChoices makes ToList throw before any dialog opens.
			var dialogModel = new EditPartChoiceListDialogModel { PartChoices = partChoices.ToList(), };

			var vm = EditPartChoiceListDialogViewModel.Create(
				partChoices,
				EditPartChoiceListDialogViewModel.Mode.PartChoices,
				componentParameters);

			dialogModel.IsSuccess = DialogService.Open(vm);
			if (dialogModel.IsSuccess)
			{
				dialogModel.PartChoices = vm.GetPartChoiceModels();
			}

			return dialogModel;
		}

		public EditManufacturerLinksDialogModel ShowEditManufacturerLinksDialog(
			System.Collections.Generic.IReadOnlyCollection<PartChoiceModel> manufacturerLinks,
			System.Collections.Generic.IDictionary<string, string> componentParameters = null)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			var dialogModel = new EditManufacturerLinksDialogModel { ManufacturerLinks = manufacturerLinks.ToList(), };

			// Same flow as ShowEditPartChoiceListDialog but in Links mode, with the result stored
			// in ManufacturerLinks.
			var vm = EditPartChoiceListDialogViewModel.Create(
				manufacturerLinks,
				EditPartChoiceListDialogViewModel.Mode.Links,
				componentParameters);

			dialogModel.IsSuccess = DialogService.Open(vm);
			if (dialogModel.IsSuccess)
			{
				dialogModel.ManufacturerLinks = vm.GetPartChoiceModels();
			}

			return dialogModel;
		}

		public async Task<bool> CreateOrEditPclAsync(
			string vaultGuid, 
			string itemGuid, 
			string revisionGuid,
			System.Collections.Generic.IDictionary<string, string> componentParameters = null)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			try
			{
				var handler = new PartChoiceListEditorDialogHandler(itemGuid, vaultGuid);
				// ConfigureAwait(true) resumes on the captured context, and any exception from the
				// editor is shown and turned into false.
				return await handler.EditPartChoiceListAsync(componentParameters).ConfigureAwait(true);
			}
			catch (System.Exception ex)
			{
				ExceptionHelper.ShowException(ex);
				return false;
			}
		}

		/// <summary>
		/// Waits for the async version. Because the continuation above wants the calling context
		/// back, a UI thread keeps pumping messages while it waits so that continuation can run.
		/// </summary>
		public bool CreateOrEditPcl(
			string vaultGuid,
			string itemGuid,
			string revisionGuid,
			System.Collections.Generic.IDictionary<string, string> componentParameters = null)
		{
			var operation = CreateOrEditPclAsync(vaultGuid, itemGuid, revisionGuid, componentParameters);
			// A nested frame is needed only while the task is still running and a synchronization
			// context exists to which its continuation must return. Otherwise Result simply blocks
			// until the task ends.
			if (!operation.IsCompleted && System.Threading.SynchronizationContext.Current != null)
			{
				var frame = new System.Windows.Threading.DispatcherFrame();
				// This runs on the default scheduler rather than the captured context. It can
				// therefore end the frame while this thread sits inside PushFrame, and it fires on
				// completion, fault or cancellation alike.
				operation.ContinueWith(_ => frame.Continue = false, TaskScheduler.Default);
				// Runs a nested message loop on this thread until Continue becomes false, which
				// lets the awaited continuation execute here.
				System.Windows.Threading.Dispatcher.PushFrame(frame);
			}
			// An exception from EnsureVaultsInitialized, which sits outside the async method's
			// try, faults the task and surfaces here wrapped in an AggregateException.
			return operation.Result;
		}

		public ISupplyChainWpfView CreateSupplyChainWpfView(ISupplyChainWpfViewModel viewModel)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			// IPP view models get the IPP view, and every other view model gets the generic
			// SupplyChainView.
			if (viewModel is ISupplyChainWpfViewModel_IPP)
            {
                return new SupplyChainView_IPP { DataContext = viewModel };
            }
            else
            {
                return new SupplyChainView { DataContext = viewModel };
            }
		}

		public ISupplyChainWpfView CreateShortPartChoiceSummaryView_IPP(ISupplyChainWpfViewModel supplyChainViewModel)
        {
            // A null view model returns null before any vault initialization. A view model of a
            // type other than SupplyChainViewModel_IPP makes the cast below throw.
            if (supplyChainViewModel == null)
                return null;

            SupplyChainEntry.EnsureVaultsInitialized();

            var vm = new StockAndPriceViewModel_IPP((SupplyChainViewModel_IPP) supplyChainViewModel);
            return new ShortPartChoiceSummaryView_IPP { DataContext = vm };
        }

        public ISupplyChainWpfViewModel CreateSupplyChainWpfViewModel(SupplyChainWpfViewModelType type)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			// View models are created read-only whenever the plugin is not using an editor
			// license.
			var readOnly = !DXP.Utils.IsUsingEditorLicense(this.Plugin);
			switch (type)
			{
				case SupplyChainWpfViewModelType.SupplyChain_VaultBased:
					return new SupplyChainViewModel_VaultBased(readOnly);
				case SupplyChainWpfViewModelType.SupplyChain_FileBased:
					return new SupplyChainViewModel_FileBased(readOnly);
                case SupplyChainWpfViewModelType.SupplyChain_IPP:
                    return new SupplyChainViewModel_IPP(readOnly);
				default:
					// Any enum value not listed above throws, so a new value needs its own case
					// here.
					throw new System.Exception("Invalid SupplyChainWpfViewModelType");
			}
		}

		public async Task<FoundPartsIntro> GetPredictedPartSearchResultCountAsync(string searchString)
		{
			SupplyChainEntry.EnsureVaultsInitialized();

			try
			{
				// Size is 1 because only the response's TotalFound is read.
				var request = new FacetedSearchRequest
				{
					SearchData = searchString,
					Size = 1,
					FacetsSearchMode = FacetsSearchMode.None,
				};

				request.Options.Add("OnlyWithModels");

				// ConfigureAwait(false) means the result may be built on a pool thread rather than
				// the caller's context.
				var response = await SupplyChainEntry.Instance.PartManager.SearchAsync(request).ConfigureAwait(false);
				return new FoundPartsIntro
				{
					Success = true,
					CountWithModels = response.TotalFound,
					ErrorText = string.Empty,
				};
			}
			catch (System.Exception ex)
			{
				// Failures become Success false with the error text, and CountWithModels stays at
				// its default.
				return new FoundPartsIntro
				{
					Success = false,
					ErrorText = ex.GetErrorMessage(),
				};
			}
		}
	}
}
