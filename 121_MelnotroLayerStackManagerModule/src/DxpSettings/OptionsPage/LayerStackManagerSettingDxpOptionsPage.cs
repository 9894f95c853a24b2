/*
 * Registers the layer stack settings as a page in the host options dialog. The page shows a new
 * options form and hands the host the data manager passed in, which does the actual saving and
 * loading.
 */
using RT_ClientServerInterface;
using DXP;
using Melnotro.MaterialLibrary.Module.Settings.OptionsPage;

namespace Melnotro.LayerStackManager.Module.DxpSettings.OptionsPage
{
    public class LayerStackManagerSettingDxpOptionsPage : DXP.OptionsPage
    {
        private readonly IOptionsFormDataManager optionsFormDataManager;

        public LayerStackManagerSettingDxpOptionsPage(IOptionsFormDataManager optionsFormDataManager) : base(new LayerStackManagerSettingDxpOptionsForm())
        {
            this.optionsFormDataManager = optionsFormDataManager;
        }

        public override IOptionsFormDataManager OptionsFormDataManager()
        {
            return optionsFormDataManager;
        }

    }
}
