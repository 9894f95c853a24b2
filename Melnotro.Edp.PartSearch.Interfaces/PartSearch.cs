using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using Melnotro.Edp.PartSearch.Interfaces.Models;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Interfaces
{
    /// <summary>
    /// The part search as other plug-ins use it: its panel, dialogs and part choice editing.
    /// </summary>
    public interface IPartSearch
    {
        void ShowSearchPanel(string searchString = "");

        PartSearchDialogModel ShowSelectPartWithOptionsDialog(SelectPartOptions options);

        Task<FoundPartsIntro> GetPredictedPartSearchResultCountAsync(string searchString);

        Task<bool> CreateOrEditPclAsync(string vaultGuid, string itemGuid, string revisionGuid, IDictionary<string, string> componentParameters = null);

        EditManufacturerLinksDialogModel ShowEditManufacturerLinksDialog(IReadOnlyCollection<PartChoiceModel> manufacturerLinks, IDictionary<string, string> componentParameters = null);
    }

    /// <summary>
    /// Options of the host the part search reads.
    /// </summary>
    public interface IInternalOptions
    {
        bool IsPerformanceMetricsEnabled { get; }
    }

    /// <summary>
    /// The part search of this process, set by the part search plug-in when it starts.
    /// </summary>
    public static class PartSearchEntry
    {
        public static IPartSearch Instance { get; private set; }

        public static void Initialize(IPartSearch instance)
        {
            Instance = instance;
        }
    }
}

namespace Melnotro.Edp.PartSearch.Interfaces.Models
{
    /// <summary>
    /// What the select part dialog starts with: a search text, and or a filter on parts with a
    /// simulation model.
    /// </summary>
    public class SelectPartOptions
    {
        public bool? HasSimulation { get; set; }

        public string SearchString { get; set; }
    }

    /// <summary>
    /// A manufacturer part chosen or linked for a component.
    /// </summary>
    public class PartChoiceModel
    {
        public string Manufacturer { get; set; }

        public string PartNumber { get; set; }
    }

    public class PartSearchDialogModel
    {
        public bool IsSuccess { get; set; }

        public ManufacturerPart SelectedPart { get; set; }

        /// <summary>
        /// The content vault item of the selected part, null when it has none.
        /// </summary>
        public string ContentVaultItemGuid => SelectedPart?.GetContentVaultItemGiud();
    }

    public class AddPartChoiceDialogModel
    {
        public bool IsSuccess { get; set; }

        public ManufacturerPart SelectedPart { get; set; }
    }

    public class AddPartChoicesDialogModel
    {
        public bool IsSuccess { get; set; }

        public ManufacturerPart[] SelectedParts { get; set; }
    }

    public class EditPartChoiceListDialogModel
    {
        public bool IsSuccess { get; set; }

        public IList<PartChoiceModel> PartChoices { get; set; }
    }

    public class EditManufacturerLinksDialogModel
    {
        public bool IsSuccess { get; set; }

        public IList<PartChoiceModel> ManufacturerLinks { get; set; }
    }

    /// <summary>
    /// How many parts a search would find (counting only parts with models), or why it failed.
    /// </summary>
    public class FoundPartsIntro
    {
        public bool Success { get; set; }

        public int CountWithModels { get; set; }

        public string ErrorText { get; set; }
    }
}

namespace Melnotro.Edp.PartSearch.Interfaces.SupplyChain
{
    /// <summary>
    /// A component in a vault library (its part choices come from the vault).
    /// </summary>
    public class ManagedDesignComponentDescriptor : DesignComponentDescriptorBase
    {
        public string VaultGuid { get; set; }

        public string ItemGuid { get; set; }
    }

    /// <summary>
    /// A supply-chain view the host embeds.
    /// </summary>
    public interface ISupplyChainWpfView
    {
        UserControl View { get; }
    }

    public interface ISupplyChainWpfViewModel
    {
    }

    public interface ISupplyChainWpfViewModel_VaultBased : ISupplyChainWpfViewModel
    {
    }

    public interface ISupplyChainWpfViewModel_FileBased : ISupplyChainWpfViewModel
    {
    }

    public interface ISupplyChainWpfViewModel_IPP : ISupplyChainWpfViewModel
    {
    }

    public enum SupplyChainWpfViewModelType
    {
        SupplyChain_VaultBased,
        SupplyChain_FileBased,
        SupplyChain_IPP
    }
}
