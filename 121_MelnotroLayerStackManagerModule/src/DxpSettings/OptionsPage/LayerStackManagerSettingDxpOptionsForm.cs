using DXP;

namespace Melnotro.LayerStackManager.Module.DxpSettings.OptionsPage
{
    /// <summary>
    /// The layer stack manager's page in the host's preferences: an empty host form; the page's
    /// work (export, import, migration of the settings) is its data manager's.
    /// </summary>
    public class LayerStackManagerSettingDxpOptionsForm : OptionsForm
    {
    }
}
