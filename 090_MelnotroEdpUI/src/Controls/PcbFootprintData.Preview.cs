using Melnotro.Controls.Wpf;
using Melnotro.Edp.UI.Classes;

namespace Melnotro.Edp.UI.Controls
{
    /// <summary>
    /// What the footprint control shows for the chosen footprint: its preview, library, load state and pins.
    /// </summary>
    public partial class PcbFootprintData
    {
        public PcbFootprintData()
        {
        }

        public PreviewInfo PcbPreviewModel { get; set; }

        public string Library { get; set; }

        /// <summary>
        /// The footprint's vault item (revision) GUID, when it comes from a vault.
        /// </summary>
        public string Guid { get; set; }

        public bool IsLoaded { get; set; }

        public string ErrorMessage { get; set; }

        public ObservableCollectionEx<string> SelectedPins { get; set; }

        public ObservableCollectionEx<PcbFootprintPinInfo> PinColors { get; set; }
    }
}
