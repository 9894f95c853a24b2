/*
 * Options page that pairs an empty options form with the data manager handed in, returning that
 * same manager every time the host asks for it.
 */
using DXP;
using RT_ClientServerInterface;

namespace Melnotro.MaterialLibrary.Module.Settings.OptionsPage
{
    using OptionsPage = DXP.OptionsPage;

    public class MaterialLibraryDxpOptionsPage : OptionsPage
    {
        public MaterialLibraryDxpOptionsPage(IOptionsFormDataManager optionsFormDataManager) : base(new MaterialLibraryDxpOptionsForm())
        {
            this.optionsFormDataManager = optionsFormDataManager;
        }

        public override IOptionsFormDataManager OptionsFormDataManager()
        {
            return optionsFormDataManager;
        }

        private readonly IOptionsFormDataManager optionsFormDataManager;
    }
}
