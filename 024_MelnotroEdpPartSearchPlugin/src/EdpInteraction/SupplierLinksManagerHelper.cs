/*
 * Runs a blocking batch lookup of manufacturer parts by supplier part number through the
 * supply-chain part manager, with a wait cursor shown meanwhile.
 */
using System;
using System.Collections.Generic;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Enum;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    internal static class SupplierLinksManagerHelper
    {
        private static ISupplierPartManager SupplierLinksManager
            => SupplyChainEntry.Instance.PartManager;

        public static List<ManufacturerPart> BatchPartSearchBySpnList(IReadOnlyCollection<SupplierPartDescriptor> descriptors)
        {
            // Throws when the supply-chain entry has no part manager, rather than returning an
            // empty list.
            if (SupplierLinksManager == null)
            {
                throw new Exception("Supplier Search Service is not available");
            }

            var timeout = TimeSpan.FromSeconds(30);

            var request = new BatchGetBySpnRequest
            {
                Descriptors = descriptors
            };

            using (new WaitCursor())
            {
                using (var cts = new System.Threading.CancellationTokenSource())
                {
                    var searchTask = SupplierLinksManager.GetAsync(request, cts.Token);
                    // Blocks the calling thread for up to 30 seconds. On timeout the request is
                    // cancelled, a warning is shown and null is returned, which callers must
                    // handle. A faulted task surfaces as an exception from Wait.
                    if (!searchTask.Wait(timeout))
                    {
                        cts.Cancel();
                        MessageBox.ShowWarning("Search finished with timeout", "Warning");
                        return null;
                    }

                    var result = searchTask.Result;

                    // Flattens the batch response into a single list of manufacturer parts.
                    var manuParts = SupplierLinksHelper.FlattenAllManufacturerPartsForSpnSearch(result, true);
                    return manuParts;
                }
            }
        }
    }
}
