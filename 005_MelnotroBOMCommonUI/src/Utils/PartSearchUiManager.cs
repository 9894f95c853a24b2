/*
 * Entry points that initialize the Part Search server before forwarding to
 * PartSearchEntry.Instance. The two differ on failure: the PCL editor shows an error box and
 * completes with false, while the manufacturer-links dialog throws BomException.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.BOM;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Interfaces;
using Melnotro.Edp.PartSearch.Interfaces.Models;

namespace Melnotro.BOM.Common.UI.Utils
{
    public static class PartSearchUiManager
    {
        public static Task<bool> CreateOrEditPclAsync(string vaultGuid, string itemGuid, string revisionGuid,
            IDictionary<string, string> componentParameters = null)
        {
            if (!EDP.Utils.InitializePartSearchServer())
            {
                MessageBox.ShowError("Can't initialize Part Search", "Error");
                // An already-completed task, so callers await this failure the same way as a real
                // result.
                return Task.FromResult(false);
            }

            return PartSearchEntry.Instance.CreateOrEditPclAsync(vaultGuid, itemGuid, revisionGuid,
                componentParameters);
        }

        public static EditManufacturerLinksDialogModel ShowEditManufacturerLinksDialog(
            IReadOnlyCollection<PartChoiceModel> manufacturerLinks,
            IDictionary<string, string> componentParameters = null)
        {
            if (!EDP.Utils.InitializePartSearchServer())
            {
                throw new BomException("Can't initialize Part Search");
            }

            return PartSearchEntry.Instance.ShowEditManufacturerLinksDialog(manufacturerLinks, componentParameters);
        }
    }
}
