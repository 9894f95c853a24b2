/*
 * Exposes the plugin's part-search and supplier-link operations to a COM host. Each dialog-backed
 * method builds a view model, opens it modally through DialogService and turns the view model's
 * selection into a wrapper or DTO for the caller. BrowseSupplierLinks, SelectPart and
 * EditSupplierLinks catch any exception, show its message in an error box, and return an empty
 * collection, null or false instead of throwing. EditSupplierLinksDB moves its data in and out as
 * parameter strings read and written with DXP.Utils. The two batch methods delegate to
 * ComponentSupplyChainManagerHelper. One acquisition-requests service is shared statically by
 * every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Classes;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Interfaces;
using Melnotro.Edp.PartSearch.Interfaces.Models;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl;
using Melnotro.Edp.PartSearch.Plugin.SupplyChain;
using Melnotro.Edp.PartSearch.Views.Common.Infrastructure;
using Melnotro.Edp.PartSearch.Views.Dialogs;
using Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels;
using Melnotro.Edp.PartSearch.Views.SupplyChain.Views;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using DevExpress.Mvvm;
using DXP;
using Rt_Schematic;
using RT_PartSearch;
using RT_SafeInterfaceList;
using RT_SupplyChain;
using IPartSearch = Melnotro.Edp.PartSearch.Interfaces.IPartSearch;

namespace Melnotro.Edp.PartSearch.Plugin
{
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	internal partial class PartSearchManager : IPartSearchManager, IPartSearch
	{
		/// <summary>
		/// Resolved once, when the type is first initialized, and read by
		/// GetPartByAcquisitionRequest in the other part of this class.
		/// </summary>
		private static readonly IAcquisitionRequestsService acquisitionRequestsService =
			ServiceFactory.Instance.GetAcquisitionRequestsService();

		public PluginServerModule Plugin { get; }

		public PartSearchManager(PluginServerModule plugin)
		{
			Plugin = plugin;
		}

		/// <summary>
		/// Returns the confirmed selection as a wrapper. If the dialog is cancelled or throws, it
		/// returns an empty wrapper, so callers never receive null.
		/// </summary>
		public ISupplierPartsCollection BrowseSupplierLinks(string suggestedKeywords)
		{
			try
			{
				var vm = new AddSupplierLinkDialogViewModel(suggestedKeywords);

				// Open yields true only when the user accepts the dialog, and only then is the
				// view model's selection read.
				var result = DialogService.Open(vm);
				if (result)
				{
					return new SupplierLinksCollectionWrapper(vm.SelectedParts);
				}
			}
			catch (Exception ex)
			{
				MessageBox.ShowError(ex.Message, "Error");
			}

			return new SupplierLinksCollectionWrapper(Enumerable.Empty<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart>());
		}

		/// <summary>
		/// Unlike BrowseSupplierLinks, this returns null when the dialog is cancelled or fails.
		/// </summary>
		public IManufacturerPart SelectPart()
		{
			try
			{
				var vm = new PartSearchDialogViewModel();
				var result = DialogService.Open(vm);
				if (result)
				{
					return new EdpInteraction.DtoImpl.ManufacturerPart(vm.SelectedPart);
				}
			}
			catch (Exception ex)
			{
				MessageBox.ShowError(ex.Message, "Error");
			}

			return null;
		}

		public bool EditSupplierLinks(ISch_Component schComponent)
		{
			try
			{
				var manufacturerParts = SchComponentHelper.ExtractManufacturerPartsFromSchComponent(schComponent);

				// If no manufacturer parts can be extracted there is nothing to edit, so it
				// returns false without opening any dialog.
				if (manufacturerParts == null)
				{
					return false;
				}

				var suggestKeywords = schComponent.SuggestedSearchKeywords();

				var vm = new EditSupplierLinksDialogViewModel(manufacturerParts, suggestKeywords)
				{
					Caption = GetSupplierLinksDialogCaption(schComponent),
				};

				var result = DialogService.Open(vm);
				if (result)
				{
					var newManufacturerParts = vm.Editor.GetManufacturerParts();
					// Both the originally extracted list and the edited list are passed, and the
					// component is only written after the user confirms.
					SchComponentHelper.UpdateSchComponent(schComponent, manufacturerParts, newManufacturerParts);

					return true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.ShowError(ex.Message, "Error");
			}

			return false;
		}

		/// <summary>
		/// Reads "Name" and the numbered "Supplier n" / "Supplier Part Number n" pairs, starting at
		/// 1. Nothing here catches exceptions, so failures reach the COM caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		public bool EditSupplierLinksDB(
			[MarshalAs(UnmanagedType.BStr)] string argParametersIn,
			[MarshalAs(UnmanagedType.BStr)] out string argParametersOut)
		{
			argParametersOut = string.Empty;
			var partsList = new List<SupplierPartDescriptor>();
			var partName = string.Empty;
			var spn = string.Empty;
			var supplier = string.Empty;
			var paramIndex = 1;
			DXP.Utils.GetParamterValue(argParametersIn, "Name", ref partName);
			// The loop ends at the first index where either key lookup fails, so a gap in the
			// numbering hides every later pair.
			while (DXP.Utils.GetParamterValue(argParametersIn, $"{"Supplier"} {paramIndex}", ref supplier) &&
				   DXP.Utils.GetParamterValue(argParametersIn, $"{"Supplier Part Number"} {paramIndex}", ref spn))
			{
				// A pair with an empty value is dropped but the index still advances. For example,
				// pairs 1 and 3 complete with pair 2 missing its part number produce two
				// descriptors.
				if (!string.IsNullOrEmpty(supplier) && !string.IsNullOrEmpty(spn))
				{
					partsList.Add(new SupplierPartDescriptor(supplier, spn));
				}

				paramIndex++;
			}

			// The editor is seeded with a batch search by supplier part number, and no search
			// keywords are suggested.
			var vm = new EditSupplierLinksDialogViewModel(SupplierLinksManagerHelper.BatchPartSearchBySpnList(partsList), string.Empty)
			{
				Caption = $"Supplier Links for {partName}",
			};

			var dialogResult = DialogService.Open(vm);
			if (!dialogResult)
			{
				return false;
			}

			var supplierCollection = new SupplierLinksCollectionWrapper(vm.Editor.GetManufacturerParts());
			// Output numbering restarts at 1 and stays contiguous. In the example above, the kept
			// input pairs 1 and 3 come back as Supplier 1 and Supplier 2.
			for (var i = 0; i < supplierCollection.GetCount(); i++)
			{
				DXP.Utils.SetParamterValue(ref argParametersOut, $"{"Supplier"} {i + 1}", supplierCollection.GetSupplierPart(i).GetSupplierName());
				DXP.Utils.SetParamterValue(ref argParametersOut, $"{"Supplier Part Number"} {i + 1}", supplierCollection.GetSupplierPart(i).GetSupplierPartNumber());
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.Interface)]
		public IComponentSupplierPartsDictionary BatchGetSupplierLinksForManagedComponents(
			[MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argSchComponents)
		{
			return ComponentSupplyChainManagerHelper.BatchGetSupplierLinksForManagedComponents(argSchComponents);
		}

		[return: MarshalAs(UnmanagedType.Interface)]
		public IComponentManufacturerPartsDictionary BatchGetManufacturerPartsForManagedComponents(
			[MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argSchComponents)
		{
			return ComponentSupplyChainManagerHelper.BatchGetManufacturerPartsForManagedComponents(argSchComponents);
		}

		public void Search(string argSearchString)
		{
			ShowSearchPanel(argSearchString);
		}

		public bool CreateOrEditPcl(
			[MarshalAs(UnmanagedType.BStr)] string vaultGuid,
			[MarshalAs(UnmanagedType.BStr)] string itemGuid,
			[MarshalAs(UnmanagedType.BStr)] string revisionGuid,
			[MarshalAs(UnmanagedType.BStr)] string parameters)
		{
			// This call sits outside the try, so an exception from vault initialization reaches
			// the caller instead of being shown.
			SupplyChainEntry.EnsureVaultsInitialized();

			try
			{
				var handler = new PartChoiceListEditorDialogHandler(itemGuid, vaultGuid);
				return handler.EditPartChoiceList(null);
			}
			catch (Exception ex)
			{
				ExceptionHelper.ShowException(ex);
				return false;
			}
		}

		public IManufacturerPartsCollection GetSelectedParts()
		{
			return new ManufacturerPartsCollectionWrapper(this.Plugin.GetSelectedManufacturerParts());
		}

		public ISupplierPart SearchBySupplierPartNumber(string supplierName, string supplierPartNumber)
		{
			var request = new GetBySpnRequest(supplierName, supplierPartNumber);
			// Only the first matching manufacturer part and its first supplier link are used.
			var manufacturerPart = ((ISupplierPartManager)SupplyChainEntry.Instance.PartManager).Get(request)
				.ManufacturerParts
				.FirstOrDefault();
			var supplierPart = manufacturerPart?.SupplierLinks?.FirstOrDefault();
			// Null is returned when either no manufacturer part matched or the match has no
			// supplier links.
			if (supplierPart == null)
			{
				return null;
			}

			return new EdpInteraction.DtoImpl.SupplierPart(manufacturerPart, supplierPart);
		}

		/// <summary>
		/// Library components are labelled by library reference and placed ones by designator text,
		/// so designator "R1" gives "Supplier Links for R1". A null designator leaves nothing after
		/// "for ".
		/// </summary>
		private static string GetSupplierLinksDialogCaption(ISch_Component schComponent)
		{
			if (schComponent.InLibrary())
			{
				return $"Supplier Links for {schComponent.GetState_LibReference()}";
			}

			return $"Supplier Links for {schComponent.GetState_SchDesignator()?.GetState_Text()}";
		}

		private static IModalDialogService DialogService
		{
			get
			{
				// Looked up again on every access, preferring a locally registered service over
				// the default one.
				return ServiceContainer.Default.GetService<IModalDialogService>(ServiceSearchMode.PreferLocal);
			}
		}
	}
}
