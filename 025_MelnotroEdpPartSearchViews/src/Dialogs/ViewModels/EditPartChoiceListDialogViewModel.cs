/*
 * Dialog view model for editing a list of part choices in either part-choice mode or
 * manufacturer-link mode; the mode sets the caption, the help name and whether ranks are editable.
 * Callers obtain it through one of the Create factories. One factory wraps an existing
 * PartChoiceListViewModel_VaultBased. The other builds item view models from PartChoiceModel
 * records, giving each a loader that queries the part manager for supplier parts, prices and
 * stocks. StartLoadingDynamicData delegates to the editor, and GetPartChoiceModels converts the
 * edited items back to models.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Interfaces.Models;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.Services;

namespace Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels
{
    public class EditPartChoiceListDialogViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Only two distinct values exist; the other names are aliases, so PartChoices and BindInfo
        /// compare equal to EditPartChoiceList, and Links equals EditManufacturerLinks.
        /// </summary>
        public enum Mode
        {
            EditPartChoiceList,
            EditManufacturerLinks,
            // The names the part search plug-in (024) uses.
            PartChoices = EditPartChoiceList,
            Links = EditManufacturerLinks,
            BindInfo = EditPartChoiceList
        }

        private const string CaptionEditPartChoices = "Edit Part Choices";
        private const string CaptionEditManufacturerLinks = "Edit Manufacturer Links";

        private const string HelpNameEditPartChoices = "EditPartChoices";
        private const string HelpNameEditManufacturerLinks = "EditManufacturerLinks";

        private string caption;
        public string Caption { get { return this.caption; } set { this.Set(ref this.caption, value); } }

        private string helpName;
        public string HelpName { get { return this.helpName; } set { this.Set(ref this.helpName, value); } }

        public PartChoiceListEditorViewModel Editor { get; private set; }
        public ICommand OkCommand { get; }

        public IEnumerable<PartChoiceViewModel_VaultBased> Items { get { return this.Editor.PartChoices.Items; } }

        public IDictionary<string, string> ComponentParameters { get; set; }

        /// <summary>
        /// Both collaborators are fetched from singletons when the instance is constructed; if
        /// partManager is null, GetDynamicDataLoader returns null data for every item.
        /// </summary>
        private readonly IPartManager partManager = SupplyChainEntry.Instance.PartManager;
        private readonly ISupplierLinksPresentationManager presentationManager = ServiceFactory.Instance.GetSupplierLinksPresentationManager();

        protected EditPartChoiceListDialogViewModel(Mode mode = Mode.EditPartChoiceList)
        {
            this.OkCommand = new SimpleCommand(Ok);

            // Any mode other than EditPartChoiceList, meaning EditManufacturerLinks or its alias
            // Links, gets the manufacturer-link caption and help name.
            this.Caption = mode == Mode.EditPartChoiceList ? CaptionEditPartChoices : CaptionEditManufacturerLinks;
            this.HelpName = mode == Mode.EditPartChoiceList ? HelpNameEditPartChoices : HelpNameEditManufacturerLinks;
        }

        /// <summary>
        /// This overload passes componentParameters only to the editor and leaves the dialog's own
        /// ComponentParameters unset.
        /// </summary>
        public static EditPartChoiceListDialogViewModel Create(PartChoiceListViewModel_VaultBased partChoices, Mode mode, IDictionary<string, string> componentParameters = null)
        {
            return new EditPartChoiceListDialogViewModel(mode)
            {
                Editor = PartChoiceListEditorViewModel.Create(partChoices, componentParameters)
            };
        }

        public static EditPartChoiceListDialogViewModel Create(
            IEnumerable<PartChoiceModel> models, Mode mode, IDictionary<string, string> componentParameters = null)
        {
            var viewModel = new EditPartChoiceListDialogViewModel(mode)
            {
                ComponentParameters = componentParameters
            };

            // Ranks are editable only in part-choice mode; in links mode every created item has
            // CanEditRank cleared.
            var canEditRank = mode == Mode.EditPartChoiceList;

            // The loader is an instance method, so the dialog view model must exist before its
            // items are built; because CreateItemsViewModels is an iterator, items and their
            // loader calls materialise only when the sequence is enumerated.
            var itemsViewModels = CreateItemsViewModels(models, viewModel.GetDynamicDataLoader, canEditRank);

            viewModel.Editor = PartChoiceListEditorViewModel.Create(itemsViewModels, componentParameters);

            return viewModel;
        }

        public IList<PartChoiceModel> GetPartChoiceModels()
        {
            return this.Items
                .Select(item => item.ToModel())
                .ToList();
        }

        public void StartLoadingDynamicData()
        {
            this.Editor.StartLoadingDynamicData();
        }

        /// <summary>
        /// Each model becomes an engine PartChoice that carries only the manufacturer and the part
        /// number; other model fields are not copied.
        /// </summary>
        private static IEnumerable<PartChoiceViewModel_VaultBased> CreateItemsViewModels(
            IEnumerable<PartChoiceModel> models, System.Func<Engine.Interfaces.PartChoice.PartChoice, Task<PartChoiceDynamicDataItem>> dynamicDataLoader,
            bool canEditRank)
        {
            foreach (var model in models)
            {
                var partChoice = new Engine.Interfaces.PartChoice.PartChoice
                {
                    Manufacturer = model.Manufacturer,
                    PartNumber = model.PartNumber,
                };

                // dynamicDataLoader is called here, and the async loader runs synchronously up to
                // its first await, so the part request starts as each item is enumerated; the Lazy
                // only defers handing out the already-created task.
                var loader = dynamicDataLoader(partChoice);
                var itemViewModel = PartChoiceViewModel_VaultBased.Create(partChoice, new System.Lazy<Task<PartChoiceDynamicDataItem>>(() => loader));

                if (!canEditRank)
                    itemViewModel.CanEditRank = false;

                yield return itemViewModel;
            }
        }

        /// <summary>
        /// Requests the part by manufacturer and part number with supplier parts, prices and stocks
        /// included. It takes the first returned manufacturer part and pairs it with the summary
        /// status computed from that part's supplier links. It returns null when there is no part
        /// manager or no part is found.
        /// </summary>
        private async Task<PartChoiceDynamicDataItem> GetDynamicDataLoader(Engine.Interfaces.PartChoice.PartChoice partChoice)
        {
            if (this.partManager != null)
            {
                var request = new PartsRequest { Descriptor = new PartDescriptor(partChoice.Manufacturer, partChoice.PartNumber), };
                request.Options.Add("IncludeSupplierParts");
                request.Options.Add("IncludeSupplierPrices");
                request.Options.Add("IncludeSupplierStocks");

                // ConfigureAwait(false) lets the rest of this method continue off the captured
                // context, so nothing after it touches UI state.
                var partsResult = await this.partManager.GetAsync(request).ConfigureAwait(false);
                var part = partsResult?.ManufacturerParts?.FirstOrDefault();
                if (part != null)
                {
                    SummaryStatus summaryStatus;
                    this.presentationManager.GetPresentationAndSummary(part.SupplierLinks, PresentationOptions.Current, out summaryStatus);
                    return new PartChoiceDynamicDataItem(part, summaryStatus);
                }
            }

            return null;
        }

        private void Ok()
        {
        }
    }
}
