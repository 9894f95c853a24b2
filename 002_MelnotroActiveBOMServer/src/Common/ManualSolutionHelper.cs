/*
 * Lets the user edit a part choice of a manual solution in a modal dialog and writes the edited
 * fields back. The public TryEditPartChoice sets the parent solution's rank to 0 while the dialog
 * is open, then calls the private overload. That overload fills ManualSolutionDialogViewModel from
 * the part choice and, on confirmation, copies the fields back and signals the part choice
 * collection. Afterwards the saved rank is either restored to the parent or passed to the solution
 * that now holds the part choice. Returns true only when the dialog was confirmed.
 */
using System;
using System.Linq;
using System.Windows;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Server.Dialogs;
using Melnotro.ActiveBOM.Server.Dialogs.Core;
using Melnotro.ActiveBOM.Server.ViewModels;
using Melnotro.ActiveBOM.Catalog.Components;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Options;

namespace Melnotro.ActiveBOM.Server.Common
{
    internal static class ManualSolutionHelper
    {
        public static bool TryEditPartChoice(BomItem bomItem, IActiveBomPartChoice partChoice, IActiveBomSolution parentSolution)
        {
            // lastRank stays null when there is no parent solution, which turns off both rank
            // restores in the finally block.
            uint? lastRank = parentSolution?.Rank;
            if (parentSolution != null)
            {
                parentSolution.Rank = 0;
            }

            var result = false;
            try
            {
                result = TryEditPartChoice(bomItem.Bom.Manager, partChoice, bomItem.CatalogItem.PartChoices);
                return result;
            }
            finally
            {
                // On cancel or an exception the parent's rank is put back. The block below runs
                // only when the edit was confirmed.
                if (!result && lastRank != null)
                {
                    parentSolution.Rank = lastRank.Value;
                }
                if (result)
                {
                    bomItem.NotifySupplySolutionsChanged();
                    if (lastRank != null)
                    {
                        // After a confirmed edit, the solution is looked up again in
                        // CatalogItem.Solutions instead of reusing parentSolution. It matches by
                        // containing the part choice or by its
                        // FirstPartChoiceWithManufacturerData.
                        var lastSolution = bomItem.CatalogItem.Solutions
                            .FirstOrDefault(s => s.PartChoices.Contains(partChoice) || s.FirstPartChoiceWithManufacturerData.Equals(partChoice));
                        if (lastSolution != null)
                        {
                            lastSolution.Rank = lastRank.Value;
                            bomItem.NotifySupplySolutionsChanged();
                        }
                    }
                }
            }
        }

        private static bool TryEditPartChoice(IActiveBomManager bom, IActiveBomPartChoice partChoice, IActiveBomPartChoiceCollection partChoicesCollection)
        {
            // The dialog is prefilled from the part choice. The currency goes through OrIf with
            // string.IsNullOrWhiteSpace and the BOM options currency.
            var viewModel = new ManualSolutionDialogViewModel("Create Manual Solution");
            viewModel.AvailableCurrencies.Assign(bom.AvailableCurrencies);
            viewModel.Currency = partChoice.Currency.OrIf(string.IsNullOrWhiteSpace, bom.Options.Currency);
            viewModel.ManufacturerName = partChoice.Manufacturer;
            viewModel.ManufacturerPartNo = partChoice.ManufacturerPartNo;
            viewModel.SupplierName = partChoice.Supplier;
            viewModel.SupplierPartNo = partChoice.SupplierPartNo;
            viewModel.Description = partChoice.Description;
            viewModel.AvailableQuantity = partChoice.AvailableQuantity;
            var priceBreaks = partChoice.PriceBreak.Select(pch =>
             viewModel.CreatePriceBreak(pch.Quantity, pch.UnitPrice, pch.Location));
            viewModel.PriceBreaks.Assign(priceBreaks);

            // Any result other than true, including null, returns false and leaves the part choice
            // untouched.
            if (DialogService.ShowModalWindowFor(viewModel) != true)
                return false;


            // The manufacturer name and part number go through OrIf with string.IsNullOrWhiteSpace
            // and "[Not specified]"; the supplier fields are copied as entered.
            partChoice.Manufacturer = viewModel.ManufacturerName.OrIf(string.IsNullOrWhiteSpace, "[Not specified]");
            partChoice.ManufacturerPartNo = viewModel.ManufacturerPartNo.OrIf(string.IsNullOrWhiteSpace, "[Not specified]");
            partChoice.Supplier = viewModel.SupplierName;
            partChoice.SupplierPartNo = viewModel.SupplierPartNo;
            partChoice.Description = viewModel.Description;
            partChoice.AvailableQuantity = viewModel.AvailableQuantity;
            // Lowest price among the breaks, or NaN when there are none; breaks priced 0.50 and
            // 0.42 give 0.42.
            partChoice.BestUnitPrice = viewModel.PriceBreaks.Any() ? viewModel.PriceBreaks.Min(pb => pb.Price) : double.NaN;
            partChoice.Currency = viewModel.Currency;
            var updatedPriceBreaks = viewModel.PriceBreaks.Select(vm => BomCatalog.Factory.CreatePriceBreak(vm.Quantity, vm.Price, vm.Location));
            // Price breaks are stored in ascending quantity, whatever order the dialog held them
            // in.
            partChoice.PriceBreak.Assign(updatedPriceBreaks.OrderBy(pb => pb.Quantity));
            partChoicesCollection.OnCollectionChanged();
            return true;
        }
    }
}
