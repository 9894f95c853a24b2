using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid {
    /// <summary>
    /// Represents special wrapper (<see cref="FoundPartViewModel"/>)
    /// for <see cref="ManufacturerPart"/> to switch grid to
    /// edit mode when this row is added to the grid at all.
    /// <para>Independent on container (pop-up/main window).</para>
    /// </summary>
    /// <seealso cref="PartSearchViewModel" />
    /// <seealso cref="FoundPartViewModel" />
    /// <seealso cref="LastRowViewModel" />
    /// <seealso cref="ReportIssueLinkViewModel" />
    internal class LastRowViewModel : FoundPartViewModel {

        /// <summary>
        /// The view model is kept so the link view model is always read from it and stays shared
        /// with the search view.
        /// </summary>
        public LastRowViewModel(PartSearchViewModel partSearchViewModel ) {
            this.partSearchViewModel = partSearchViewModel;
        }

        /// <summary>
        /// Always true, which marks this wrapper as the row that switches the grid to edit mode.
        /// </summary>
        public override bool IsLastRow { get { return true; } }

        /// <summary>
        /// Forwards on every read, so whatever link view model the search view holds at that moment
        /// is returned.
        /// </summary>
        public override ReportIssueLinkViewModel ReportIssueLinkViewModel { get { return partSearchViewModel.ReportIssueLinkViewModel; } }

        private readonly PartSearchViewModel partSearchViewModel;
    }
}
