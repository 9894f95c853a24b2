/*
 * Stores and loads the part-search presentation options through an options manager taken from the
 * service factory, always under the same section and key. Each load falls back to
 * PresentationOptions.Default when nothing is stored. It then publishes the result to the static
 * CurrentPresentationOptions and to the shared Current value. Save writes only non-null options
 * and then reloads, so the instance ends up holding what the manager returns.
 */
using System.Runtime.CompilerServices;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Options
{
    public class SearchSettings
    {
        private readonly Search.Common.Interfaces.IBaseOptionsManager optionsManager;

        public static PresentationOptions CurrentPresentationOptions { get; private set; }

        public PresentationOptions PresentationOptions { get; set; }

        public SearchSettings()
        {
            this.optionsManager = Engine.Interfaces.ServiceFactory.Instance.GetOptionsManager();
            LoadSettings();
        }

        public void Save()
        {
            if (this.PresentationOptions != null)
            {
                this.optionsManager.Save("SearchSettings", "PresentationOptions", this.PresentationOptions);
                PresentationOptions.Current = this.PresentationOptions;
            }
            // The reload also runs when PresentationOptions was null, which restores the stored or
            // default options instead of leaving null.
            LoadSettings();
        }

        private void LoadSettings()
        {
            this.PresentationOptions = this.optionsManager.Load("SearchSettings", "PresentationOptions", PresentationOptions.Default);
            CurrentPresentationOptions = this.PresentationOptions;
            PresentationOptions.Current = this.PresentationOptions;
        }
    }
}
